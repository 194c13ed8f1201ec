/*
 * Queryable set of suggestable movies. Filter methods return another IMoviesRepository, so filters
 * by category, tag, link and favourite actor can be chained.
 */
using System.Collections.Generic;
using Common.SharedObject.Cinemas;

namespace Common.Suggestions.Movies
{
    public interface IMoviesRepository
    {
        List<IMovieSuggestable> Items { get; set; }
        bool HasMovie(string link);
        /// <summary>
        /// The predicate receives a movie's whole category list, or its tag list in the next
        /// method, and decides whether the movie is included.
        /// </summary>
        IMoviesRepository GetMoviesWithThisCategories(System.Func<List<string>, bool> predicat);
        IMoviesRepository GetMoviesWithThisTags(System.Func<List<string>, bool> predicat);
        IMovieSuggestable  GetMovie(string url);
        IMoviesRepository GetMovies(System.Func<string, bool> predicat);
        Dictionary<string, int> GetTagsGroupedByMovies();
        IMoviesRepository GetFavoritesMoviesByActors(IEnumerable<Common.SharedObject.Conversations.IActorLiked> actors);
        void ReplaceMovie(int index, IMovieSuggestable movieSuggestable);
    }
}
