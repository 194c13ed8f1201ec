/*
 * Lists each distinct noter of role ratings across all actors, in first-seen order, with a flag
 * for whether that first rating has a comment. A null actor list yields an empty list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Providers.Users;
using Common.SharedObject.PersonBases;
using Evrifen.Service.Utilities;

namespace Common.Core.Critics.Builders
{
    public class UserIdsFromRolesFinder : IUserIdsFromRolesFinder
    {
        public List<Tuple<string, bool>> GetIds(List<Actor> actors)
        {
            if (actors == null)
            {
                return new List<Tuple<string, bool>>();
            }


            var list = new List<Tuple<string, bool>>();
            foreach (var actor in actors)
            {
                // Actors with no evaluation or no items are skipped, so the loop below never sees
                // a null Items.
                if (actor.EvaluateElement?.Items == null)
                {
                    continue;
                }

                foreach (var item in actor.EvaluateElement?.Items)
                {
                    // The first item seen for a noter fixes the flag. For example, B commented and
                    // then B uncommented gives (B, true).
                    if (list.All(a => a.Item1 != item.Noter))
                    {
                        list.Add(new Tuple<string, bool>(item.Noter, !Utility.IsNullOrEmpty(item.Comment)));
                    }
                }
            }

            return list;
        }
    }
}
