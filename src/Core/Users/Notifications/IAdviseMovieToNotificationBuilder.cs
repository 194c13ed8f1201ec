/*
 * Declares adding and removing a receiver's advise-movie notification, keyed by sender and movie
 * ids.
 */
using Common.SharedObject.Conversations;

namespace Common.Core.Users.Notifications
{
    public interface IAdviseMovieToNotificationBuilder
    {
        void Build(UserConversations userReceiver, string userSender, string movieId);
        void Remove(UserConversations userReceiver, string userSender, string movieId);
    }
}
