/*
 * Declares emailing a receiver address about a movie with the response kind: Recommend,
 * NoRecommend or NoSeen.
 */
using Common.Core.Users.ResponseAskAdvices;
using Common.SharedObject.Cinemas;
using Common.SharedObject.Conversations;

namespace Common.Core.Users.Notifications
{
    public interface IResponseForMovieAdviceAskingEmailSender
    {
        void Send(UserConversations userSender, string userRecieverEmail, Cinema movie, ResponseForMovieAdviceAskingType type);
    }
}
