/*
 * Exposes the id, name, photo, pertinence and description of entries in the search cache.
 */
namespace Common.Core.Search.Cache.Models
{
    public interface ISearcheable
    {
        string GetId();
        string GetName();
        string GetPhoto();
        int GetPertinence();
        string GetDescription();
    }
}
