/*
 * Declares building a searched entity from a searcheable item and its type.
 */
namespace Common.Core.Search.Cache.Models
{
    public interface ISearchedEntityBuilder
    {
        void Build(ISearcheable searcheable, SearchedEntityType type);
    }
}
