/*
 * Declares creating a SearchedEntity from the same fields ISearcheable exposes, plus a type.
 */
namespace Common.Core.Search.Cache.Models
{
    public interface ISearchedEntityFactory
    {
        SearchedEntity Create(string entityId, string name, SearchedEntityType type, string photo, int pertinence, string description);
    }
}
