/*
 * Creates a MoviesSearcher for the query; nothing is searched until Search runs.
 */
namespace Common.Core.Searches
{
  public class MoviesSearcherFactory : ISearcherFactory
  {
    public ISearcher CreateSearcher(string query)
    {
      return new MoviesSearcher(query);
    }
  }
}
