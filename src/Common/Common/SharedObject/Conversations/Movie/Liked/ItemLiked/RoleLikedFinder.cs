/*
 * A finder bound to one user that returns a role of a liked movie, matched by movie link and role
 * Guid.
 */
using Common.Containers;
using Common.Providers.Users;
using System;
using System.Linq;

namespace Common.SharedObject.Conversations
{
    public class RoleLikedFinder : ItemLikedFinder
    {
        public RoleLikedFinder(string identifier) : base(identifier)
        {
        }
        public RoleLikedFinder(UserConversations user)
            : base(user)
        {
        }
        public override ElementBaseLiked Find(string movieUrl, Guid elementId)
        {
            var movieItem = User.Movies.Elements.FirstOrDefault(a => a.GetLink() == movieUrl);
            // Roles are read through GetRoles() here, not through the Roles property used by the
            // Id-based role finder.
            return movieItem == null ? null : movieItem.GetRoles().FirstOrDefault(a => a.Id == elementId);
        }
    }
}
