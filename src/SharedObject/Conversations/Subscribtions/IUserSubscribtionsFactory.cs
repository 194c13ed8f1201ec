/*
 * Creates a new UserSubscribtions from no arguments.
 */
namespace Common.SharedObject.Conversations.Subscribtions
{
    public interface IUserSubscribtionsFactory
    {
         UserSubscribtions Create();
    }
}
