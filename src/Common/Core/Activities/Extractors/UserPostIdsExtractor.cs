/*
 * Returns the distinct UserPostId values of the elements that implement IExtrableUserPost and
 * skips every other element.
 */
using Common.Datas.CollectionFactories.Activities;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Common.Core.Activities.Extractors
{
    public class UserPostIdsExtractor : IEntityIdsExtractor
    {
        public IEnumerable<string> GetEnityIds(IEnumerable<Datas.CollectionFactories.Activities.IExtrableElement> data)
        {
            // A null sequence throws; an empty one gives an empty list.
            if (data == null)
                throw new ArgumentNullException("data");

            // E.g. post ids "a", "a", "b" give a list holding a and b once each.
            return data.Where(a => a as Datas.CollectionFactories.Activities.IExtrableUserPost != null).Cast<Datas.CollectionFactories.Activities.IExtrableUserPost>().Select(item => item.UserPostId).Distinct().ToList();
        }
    }
}
