/*
 * Parses page source into an HTML tree, first closing table rows that were left open.
 */
using HtmlAgilityPack;
using System.Text.RegularExpressions;

namespace Common.PageParsers
{
    public class PageResultProvider : IPageResultProvider
    {
        public HtmlNode GetPage(string pagesource)
        {
            HtmlDocument doc = new HtmlDocument();

            // For example "<tr><td>a<tr><td>b</table>" becomes
            // "<tr><td>a</tr><tr><td>b</tr></table>"; rows already ending in </tr> are left alone.
            string newStringPageSrc = Regex.Replace(pagesource,
             @"<tr[^>]*>(?:(?!</?tr>|</tbody>|</table>).)*?(?=<tr[^>]*>|</tbody>|</table>)",
             "$&</tr>",
             RegexOptions.Singleline | RegexOptions.IgnoreCase);

            doc.LoadHtml(newStringPageSrc);
            return doc.DocumentNode;
        }
    }
}
