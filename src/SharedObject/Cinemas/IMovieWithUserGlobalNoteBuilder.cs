/*
 * Builds a MovieWithUserGlobalNote from a cinema entry and the user.
 */
using Common.SharedObject.Conversations;

namespace Common.SharedObject.Cinemas
{
    public interface IMovieWithUserGlobalNoteBuilder
    {
        MovieWithUserGlobalNote Create(ICinemaBase movie, UserConversations user);
    }
}
