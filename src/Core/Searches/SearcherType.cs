/*
 * Searcher kinds: Global, Movie and Person, with no data contract attributes.
 */
namespace Common.Core.Searches
{
    public enum SearcherType
    {
        Global,
        Movie,
        Person
    }
}
