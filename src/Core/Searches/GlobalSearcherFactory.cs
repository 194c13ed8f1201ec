/*
 * Creates a GlobalSearcher for the query; nothing is searched until Search runs.
 */
namespace Common.Core.Searches
{
  public class GlobalSearcherFactory : ISearcherFactory
  {
    public ISearcher CreateSearcher(string query)
    {
      return new GlobalSearcher(query);
    }
  }
}
