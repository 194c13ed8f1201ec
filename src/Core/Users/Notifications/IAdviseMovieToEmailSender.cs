/*
 * Declares emailing a receiver address about a movie on behalf of a sender user.
 */
using Common.SharedObject.Cinemas;
using Common.SharedObject.Conversations;

namespace Common.Core.Users.Notifications
{
    public interface IAdviseMovieToEmailSender
    {
        void Send(UserConversations userSender, string userRecieverEmail, Cinema movie);
    }
}
