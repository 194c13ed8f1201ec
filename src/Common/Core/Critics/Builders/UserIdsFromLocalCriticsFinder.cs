/*
 * Lists each distinct noter across the items of all evaluated elements, in first-seen order, with
 * a flag for whether that first rating has a comment. Elements with null Items are skipped. Unlike
 * the general finder, the text "null" counts as a comment here.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Providers.Users;
using Common.SharedObject;
using Evrifen.Service.Utilities;

namespace Common.Core.Critics.Builders
{
    public class UserIdsFromLocalCriticsFinder : IUserIdsFromLocalCriticsFinder
    {
        public List<Tuple<string, bool>> GetIds(List<EvaluatedElement> items)
        {
            if (items == null)
            {
                return new List<Tuple<string, bool>>();
            }

            var list = new List<Tuple<string, bool>>();
            foreach (var element in items)
            {
                if (element.Items == null)
                {
                    continue;
                }

                foreach (var item in element.Items)
                {
                    // The linear scan keeps ids unique, and a noter's later items never change the
                    // flag set by their first item.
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
