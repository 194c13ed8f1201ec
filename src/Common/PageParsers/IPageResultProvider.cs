/*
 * GetPage turns a page source string into an HtmlAgilityPack HtmlNode.
 */
using HtmlAgilityPack;

namespace Common.PageParsers
{
    public interface IPageResultProvider
    {
        HtmlNode GetPage(string pagesource);

    }
}
