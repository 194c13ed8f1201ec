/*
 * Maintains a user's per-movie status entries. Update finds or creates the user's MovieLiked for a
 * movie, sets its current Pattern, and keeps one history item per pattern stamped with its latest
 * time. Remove deletes the history items for a pattern. Both methods save the user through a
 * UserUpdater made in the private constructor, and MovieLiked holds the last entry looked up.
 */
using System.Linq;
using Common.Factories;
using Common.SharedObject.Cinemas;
using Common.SharedObject.Conversations;
using Common.Updaters.Users;

namespace Common.Updaters.Movies
{
    public class MovieLikedUpdater : IMovieLikedUpdater
    {
        private readonly UserConversations _user;
        private readonly IMovieLikedFactory _movieLikedFactory;
        private readonly IUserUpdater _userUpdater;
        public MovieLiked MovieLiked { get; private set; }
        /// <summary>
        /// The public constructor chains to this one, so the factory and updater are always the
        /// concrete types created here rather than resolved from a container.
        /// </summary>
        private MovieLikedUpdater()
        {
            _movieLikedFactory = new MovieLikedFactory();
            _userUpdater = new UserUpdater();
        }

        public MovieLikedUpdater(UserConversations user): this()
        {
            _user = user;
        }

        public MovieLiked Update(string pattern , Cinema movie)
        {
            // Entries are matched by movie link. SingleOrDefault throws if two entries share that
            // link.
            MovieLiked = _user.Movies.Elements.SingleOrDefault(a => a.Movie.Link == movie.GetLink());

            if (MovieLiked == null)
            {
                MovieLiked = _movieLikedFactory.Create(movie);
                MovieLiked.Pattern = pattern;
                _user.Movies.Elements.Add(MovieLiked);
            }
            else
            {
                MovieLiked.Pattern = pattern;
            }

            // Example: if the history holds patterns A and B, Update with B only re-dates B's
            // item, while Update with C appends a new item for C.
            if (MovieLiked.StatusHistoricalItems.All(a => a.Pattern != pattern))
            {
                MovieLiked.StatusHistoricalItems.Add(new FilmLikedStatusHistoricalItem(pattern));
            }
            else
            {
                var historicalItem = MovieLiked.StatusHistoricalItems.SingleOrDefault(a => a.Pattern == pattern);
                if (historicalItem != null) historicalItem.Date = System.DateTime.Now;
            }


            _userUpdater.UpdateUser(_user);
            return MovieLiked;
        }

        public void Remove(string pattern , Cinema movie)
        {
            // An empty list returns without saving. Otherwise the user is saved even if no entry
            // matched, in which case MovieLiked becomes null.
            if (!_user.Movies.Elements.Any()) return;
            MovieLiked = _user.Movies.Elements.SingleOrDefault(a => a.Movie.Link == movie.GetLink());
            // The entry itself and its current Pattern stay; only the history items for that
            // pattern are removed.
            MovieLiked?.StatusHistoricalItems.RemoveAll(a => a.Pattern == pattern);
            _userUpdater.UpdateUser(_user);
        }
    }
}
