/*
 * Looks up a user's MovieLiked entry by movie id without creating one; when the entry is absent,
 * it logs at Info level and returns null.
 */
using System;
using System.Linq;
using Common.SharedObject.Conversations;
using NLog;

namespace Common.Notes.Patterns
{
    public class MovieLikedByUserFinder : IMovieLikedByUserFinder
    {
        private readonly ILogger _logger;

        public MovieLikedByUserFinder(ILogger logger)
        {
            _logger = logger ?? LogManager.GetCurrentClassLogger();
        }

        public MovieLiked Find(UserConversations user, string movieId)
        {
            if (user == null) throw new ArgumentNullException(nameof(user));

            // Null Movies or Elements lists yield null rather than throwing, and a null movieId
            // matches entries whose Movie or Movie.Id is null.
            var movieLiked = user.Movies?.Elements?.FirstOrDefault(a => a.Movie?.Id == movieId);
            if (movieLiked == null)
            {
                _logger.Info($"user {user.Id} has not movie {movieId}");
            }
            return movieLiked;
        }
    }
}
