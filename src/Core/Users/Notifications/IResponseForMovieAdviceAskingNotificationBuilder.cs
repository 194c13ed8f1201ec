/*
 * Declares building a receiver's notification of a sender's typed response about a movie.
 */
using Common.Core.Users.ResponseAskAdvices;
using Common.SharedObject.Conversations;

namespace Common.Core.Users.Notifications
{
    public interface IResponseForMovieAdviceAskingNotificationBuilder
    {
        void Build(UserConversations userRecever, string userSender, string movieId, ResponseForMovieAdviceAskingType type);
    }
}
