/*
 * Extractable search result that exposes its name, link and image.
 */
using Common.Core.Extractors;

namespace Common.SharedObject
{
    public interface ISearchedResult : IEntityExtractable
    {
        string GetName();
        string GetLink();
        string GetImage();
    }
}
