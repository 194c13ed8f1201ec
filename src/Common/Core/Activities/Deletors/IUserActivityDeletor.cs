/*
 * Contract that deletes one activity, by id, from a user and returns a bool.
 */
namespace Common.Core.Activities.Deletors
{
    public interface IUserActivityDeletor
    {
        bool Delete(Common.SharedObject.Conversations.UserConversations user, string activityId);
    }
}
