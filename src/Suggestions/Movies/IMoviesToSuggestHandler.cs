/*
 * Single Build entry point for producing movies to suggest.
 */
namespace Common.Suggestions.Movies
{
    public interface IMoviesToSuggestHandler
    {
         void Build();
    }
}
