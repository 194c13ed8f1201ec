/*
 * Find returns a MovieLiked for a UserConversations user and a movie id.
 */
using Common.SharedObject.Conversations;

namespace Common.Notes.Patterns
{
    public interface IMovieLikedByUserFinder
    {
        MovieLiked Find(UserConversations user, string movieId);
    }
}
