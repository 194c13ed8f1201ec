/*
 * Strips tags by parsing HTML with HtmlAgilityPack, then passes the root's inner text through
 * Utility.InnerTextCleaner.
 */
using Evrifen.Service.Utilities;
using HtmlAgilityPack;

namespace Common.Core.Files.Recorders
{
    public class TextFromHtmlProvider : ITextFromHtmlProvider
    {
        public string GetText(string html)
        {
            var htmlDoc = new HtmlDocument();
            htmlDoc.LoadHtml(html);
            return Utility.InnerTextCleaner(htmlDoc.DocumentNode.InnerText);
        }
    }
}
