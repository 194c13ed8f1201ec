/*
 * Contract that extracts plain text from an HTML string.
 */
namespace Common.Core.Files.Recorders
{
    public interface ITextFromHtmlProvider
    {
        string GetText(string html);
    }
}
