/*
 * Declares an integer pertinence score of a movie for one user.
 */
using Common.SharedObject.Cinemas;
using Common.SharedObject.Conversations;

namespace Common.Core.Pertinences
{
    public interface IPertinenceUserForMovie
    {
        int GetPertinence(UserConversations user, Cinema movie);
    }
}
