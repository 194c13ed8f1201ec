/*
 * Adds a liked role to a film's role list unless one with the same id is already there, creating
 * the list when missing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.SharedObject.Conversations;

namespace Common.Updaters.Notes
{
    public class RoleLikedItemAdder : IRoleLikedItemAdder
    {
        public void Build(IFilmNotable parent, ElementBaseLiked child)
        {
            if (parent == null) throw new ArgumentNullException(nameof(parent));
            if (child == null) throw new ArgumentNullException(nameof(child));
            if (parent.Roles == null) parent.Roles = new List<RoleLiked>();
            if (parent.Roles.All(a => a.Id != child.Id))
            {
                // Any other ElementBaseLiked is wrapped in a new RoleLiked, because the list holds
                // only that type.
                parent.Roles.Add(child as RoleLiked ?? new RoleLiked(child));
            }
        }
    }
}
