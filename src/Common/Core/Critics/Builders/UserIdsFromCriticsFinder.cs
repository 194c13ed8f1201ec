/*
 * Lists each distinct noter of general ratings once, in first-seen order, paired with whether that
 * first rating has a comment. The literal text "null" counts as no comment. A null input yields an
 * empty list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Providers.Users;
using Common.SharedObject;
using Evrifen.Service.Utilities;

namespace Common.Core.Critics.Builders
{
    public class UserIdsFromCriticsFinder : IUserIdsFromCriticsFinder
    {
        public List<Tuple<string, bool>> GetIds(List<EvaluatedItem> items)
        {
            if (items == null)
            {
                return new List<Tuple<string, bool>>();
            }

            var list = new List<Tuple<string, bool>>();
            foreach (var critic in items)
            {
                // The first rating seen for a user fixes the flag. For example, A without a
                // comment and then A with a comment gives (A, false).
                if (list.All(a => a.Item1 != critic.Noter))
                {
                    list.Add(new Tuple<string, bool>(critic.Noter,
                        !Utility.IsNullOrEmpty(critic.Comment) && critic.Comment != "null"));
                }
            }

            return list;
        }
    }
}
