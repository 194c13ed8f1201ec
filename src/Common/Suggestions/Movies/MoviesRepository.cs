/*
 * Wraps a list of suggestable movies and filters it by link, category, tag or actor. Each filter
 * returns a new repository over a new list and leaves this one unchanged, so filters can be
 * chained. Movies are matched to a link by exact string comparison.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.SharedObject.Cinemas;
using Common.SharedObject.Conversations;

namespace Common.Suggestions.Movies
{
    /// <summary>
    /// A set of movies which can be suggested, with the filters of the suggestion
    /// </summary>
    public class MoviesRepository : IMoviesRepository
    {
        /// <summary>
        /// A null list becomes an empty one, so the queries below do not fail on it.
        /// </summary>
        public MoviesRepository(List<IMovieSuggestable> items)
        {
            Items = items ?? new List<IMovieSuggestable>();
        }

        public List<IMovieSuggestable> Items { get; set; }

        public bool HasMovie(string link)
        {
            return Items.Any(a => a.Link == link);
        }

        /// <summary>
        /// The predicate receives the whole category list of each movie and decides by itself how
        /// to match, for instance whether any category is liked.
        /// </summary>
        public IMoviesRepository GetMoviesWithThisCategories(Func<List<string>, bool> predicat)
        {
            return new MoviesRepository(Items.Where(a => predicat(a.GetCategories())).ToList());
        }

        public IMoviesRepository GetMoviesWithThisTags(Func<List<string>, bool> predicat)
        {
            return new MoviesRepository(Items.Where(a => predicat(a.GetTags())).ToList());
        }

        public IMovieSuggestable GetMovie(string url)
        {
            return Items.FirstOrDefault(a => a.Link == url);
        }

        public IMoviesRepository GetMovies(Func<string, bool> predicat)
        {
            return new MoviesRepository(Items.Where(a => predicat(a.Link)).ToList());
        }

        /// <summary>
        /// Counts, for each lowercased tag, how many movies carry it. Tags are lowercased and
        /// deduplicated inside each movie first, so a movie tagged Drama and drama counts once.
        /// Example: movies tagged [Drama, drama] and [drama] give drama → 2.
        /// </summary>
        public Dictionary<string, int> GetTagsGroupedByMovies()
        {
            return Items.SelectMany(a => a.GetTags().Select(b => b.ToLower()).Distinct())
                .GroupBy(a => a)
                .ToDictionary(a => a.Key, a => a.Count());
        }

        /// <summary>
        /// Null actors and actors without a link are dropped, and a null sequence is read as empty,
        /// which gives an empty repository. A movie is kept when HasActor is true for any remaining
        /// link.
        /// </summary>
        public IMoviesRepository GetFavoritesMoviesByActors(IEnumerable<IActorLiked> actors)
        {
            var links = (actors ?? Enumerable.Empty<IActorLiked>())
                .Where(a => a?.Actor != null && !string.IsNullOrEmpty(a.Actor.Link))
                .Select(a => a.Actor.Link)
                .ToList();
            return new MoviesRepository(Items.Where(a => links.Any(a.HasActor)).ToList());
        }

        /// <summary>
        /// The index must lie within Items, or List throws ArgumentOutOfRangeException.
        /// </summary>
        public void ReplaceMovie(int index, IMovieSuggestable movieSuggestable)
        {
            if (movieSuggestable == null)
            {
                throw new ArgumentNullException(nameof(movieSuggestable));
            }
            Items[index] = movieSuggestable;
        }
    }
}
