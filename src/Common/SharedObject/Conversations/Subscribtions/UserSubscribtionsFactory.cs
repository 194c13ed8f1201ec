/*
 * Builds a subscription record whose user and movie parts each start with empty subscriber and
 * subscription lists.
 */
namespace Common.SharedObject.Conversations.Subscribtions
{
    public class UserSubscribtionsFactory : IUserSubscribtionsFactory
    {
        public UserSubscribtions Create()
        {
            return new UserSubscribtions
            {
                Users = new SubscribtionItems(),
                Movies = new SubscribtionItems()
            };
        }
    }
}
