/*
 * Builds the movies to suggest from the request. The movies of the user's favorite actors come
 * first. Then, for each degree of liking from 5 down to 1, come the movies with a liked tag and
 * then those with a liked category. If nothing matched, every input movie is used. Movies already
 * suggested to the user are removed, and duplicates by link are dropped with the first kept, so
 * the order of appearance sets the priority.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.SharedObject.Cinemas;
using Common.SharedObject.Conversations;
using MoreLinq;

namespace Common.Suggestions.Movies
{
    /// <summary>
    /// Compiles, from the input movies, the movies to suggest to the user: first the movies of his favorite actors,
    /// then the movies of the tags and the categories he likes, from his highest degree of liking to the lowest
    /// </summary>
    public class MoviesToSuggestHandler : IMoviesToSuggestHandler
    {
        /// <summary>
        /// Degrees of liking are walked from MaxDegree down to MinDegree, both included.
        /// </summary>
        private const int MaxDegree = 5;
        private const int MinDegree = 1;

        private readonly MoviesToSuggestRequest _request;

        public MoviesToSuggestHandler(MoviesToSuggestRequest request)
        {
            _request = request ?? throw new ArgumentNullException(nameof(request));
            // Starts empty, so OutPutMovies is never null before Build runs.
            OutPutMovies = new MoviesRepository(new List<IMovieSuggestable>());
        }

        public IMoviesRepository OutPutMovies { get; private set; }

        public void Build()
        {
            var input = _request.InputMovies;
            var user = _request.User;
            var movies = new List<IMovieSuggestable>();

            // A null actor list from the user is treated like an empty one.
            var actors = user.GetFavoritesActors()?.ToList();
            if (actors != null && actors.Any())
            {
                movies.AddRange(input.GetFavoritesMoviesByActors(actors).Items);
            }

            movies.AddRange(GetMoviesByLikedElements(input, user.GetTagsLiked(), user.GetCategoriesLiked()));

            // When no actor, tag or category matched, the whole input is used, still minus the
            // movies already suggested.
            if (!movies.Any())
            {
                movies.AddRange(input.Items);
            }

            // DistinctBy keeps the first movie of each link, so a movie found through a favorite
            // actor keeps that earlier place even if it also matches a tag. Example: [m1 by actor,
            // m2 by tag at 5, m1 by tag at 3] gives [m1, m2].
            OutPutMovies = new MoviesRepository(movies
                .Where(a => !user.AreadySuggested(a.Link))
                .DistinctBy(a => a.Link)
                .ToList());
        }

        /// <summary>
        /// A movie can be added once for each degree and kind it matches. Build removes the
        /// repeats.
        /// </summary>
        private static IEnumerable<IMovieSuggestable> GetMoviesByLikedElements(IMoviesRepository input,
            IElementsSystemLiked tagsLiked,
            IElementsSystemLiked categoriesLiked)
        {
            var movies = new List<IMovieSuggestable>();
            for (var degree = MaxDegree; degree >= MinDegree; degree--)
            {
                // Elements liked at this degree are lowercased and empty ones dropped, and movie
                // tags are lowercased below, so the matching ignores case.
                var tags = tagsLiked != null && tagsLiked.HasElements(degree) ? Lower(tagsLiked.GetElements(degree)) : new List<string>();
                var categories = categoriesLiked != null && categoriesLiked.HasElements(degree) ? Lower(categoriesLiked.GetElements(degree)) : new List<string>();

                if (tags.Any())
                {
                    movies.AddRange(input.GetMoviesWithThisTags(a => a.Any(b => tags.Contains(b.ToLower()))).Items);
                }

                if (categories.Any())
                {
                    movies.AddRange(input.GetMoviesWithThisCategories(a => a.Any(b => categories.Contains(b.ToLower()))).Items);
                }
            }
            return movies;
        }

        /// <summary>
        /// Null and empty strings are dropped before lowercasing, because ToLower on null would
        /// throw.
        /// </summary>
        private static List<string> Lower(IEnumerable<string> elements)
        {
            return elements.Where(a => !string.IsNullOrEmpty(a)).Select(a => a.ToLower()).ToList();
        }
    }
}
