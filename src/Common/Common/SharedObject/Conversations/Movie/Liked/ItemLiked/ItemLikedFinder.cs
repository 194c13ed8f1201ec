/*
 * Base for finders that look up a liked element in one user's conversations. Subclasses implement
 * Find against the User captured at construction, which is either passed in or fetched by
 * identifier through the user provider from the shared Unity container.
 */
using Common.Containers;
using Common.Providers.Users;
using System;
using Unity;

namespace Common.SharedObject.Conversations
{
    public abstract class ItemLikedFinder : IItemLikedFinder
    {
        protected readonly UserConversations User;
        public abstract ElementBaseLiked Find(string movieUrl, Guid elementId);

        protected ItemLikedFinder(string identifier)
        {
            User = UnityContainerCommon.GetContainer().Resolve<IUserProvider>().GetUserByIdentifier(identifier);
        }
        protected ItemLikedFinder(UserConversations user)
        {
            User = user;
        }
    }
}
