/*
 * Builds a paged list of movie suggestions for a user. The user's liked categories and tags,
 * lowercased, filter movies in the date range through MoviesByFilterProvider, sorted by descending
 * release and seance. MoviesToSuggestHandler then refines those movies against the user. Only
 * handler output that has a promotional photo and for which AreadyProjected is true is kept,
 * deduplicated by link, then paged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Providers.Movies;
using Common.SharedObject;
using Common.SharedObject.Cinemas;
using Common.SharedObject.Conversations;
using MoreLinq;


namespace Common.Suggestions.Movies
{
    public class MoviesSuggestionProvider : IMoviesSuggestionProvider
    {
        public List<Cinema> GetMovies(UserConversations user, DateTime startDate, DateTime endDate, List<string> participants,
            NoteArgumentEnity noteEntity, int start = 0, int offset = -1)
        {
            // A missing liked-category or liked-tag container is created on the user object
            // itself, so the caller's user changes as a side effect. A container whose Elements is
            // null still passes null to the filter provider below.
            if (user.CategoriesLikedForMovies == null)
            {
                user.CategoriesLikedForMovies = new ElementLikedEntities();
            }
            var categoriesLiked = user.CategoriesLikedForMovies.Elements;

            if (user.TagsLikedForMovies == null)
            {
                user.TagsLikedForMovies = new ElementLikedEntities();
            }
            var tagsLiked = user.TagsLikedForMovies.Elements;

            var moviesSuggestable =
                new MoviesByFilterProvider().GetList(
                    categoriesLiked == null
                        ? null
                        : categoriesLiked.Select(a => a.Name.ToLower()).ToList(),
                    tagsLiked == null
                        ? null
                        : tagsLiked.Select(a => a.Name.ToLower()).ToList(), startDate, endDate,
                    participants, noteEntity, MoviesSorterType.OrderByDescendingReleaseAndSeance, 0);

            var filterOutputMovie = new MoviesToSuggestHandler(new MoviesToSuggestRequest(new MoviesRepository(moviesSuggestable.ToList<IMovieSuggestable>()), user));
            filterOutputMovie.Build();

            // Paging applies after filtering and deduplication. A negative offset means no limit:
            // start 10 with offset -1 returns every distinct item from the eleventh on, and start
            // 10 with offset 5 returns items 11 to 15. Items that are not Cinema become null
            // through the as cast.
            return filterOutputMovie.OutPutMovies.Items
                .Where(a => a.HasPromotionalPhoto() && a.AreadyProjected())
                .DistinctBy(a => a.Link)
                .Skip(start)
                .Take(offset < 0 ? int.MaxValue : offset)
                .Select(a => a as Cinema)
                .ToList();
        }
    }
}
