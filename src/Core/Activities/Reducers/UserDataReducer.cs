/*
 * Builds a reduced copy of a user for feed entries, with id, names, email, photo and
 * Subscribtions; other members of the source are left at their defaults.
 */
using Common.SharedObject.Conversations;

namespace Common.Core.Activities.Reducers
{
    public class UserDataReducer : IUserDataReducer
    {
        public UserConversations GetUser(UserConversations user)
        {
            return new UserConversations
            {
                Id = user.Id,
                Name = user.Name,
                FirstName = user.FirstName,
                LastName = user.LastName,
                Email = user.Email,
                Photo = user.Photo,
                Subscribtions = user.Subscribtions,
            };
        }
    }
}
