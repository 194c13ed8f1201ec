/*
 * Returns the distinct PersonId values of the elements that implement IExtrablePerson and ignores
 * the rest.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Common.Core.Activities.Extractors
{
    public class PersonIdsExtractor : IEntityIdsExtractor
    {
        public IEnumerable<string> GetEnityIds(IEnumerable<Datas.CollectionFactories.Activities.IExtrableElement> data)
        {
            // A null sequence throws; an empty one gives an empty list.
            if (data == null)
                throw new ArgumentNullException("data");

            // E.g. person ids "p1", "p2", "p1" give a list holding p1 and p2 once each.
            return data.Where(a => a is Datas.CollectionFactories.Activities.IExtrablePerson).Cast<Datas.CollectionFactories.Activities.IExtrablePerson>().Select(item => item.PersonId).Distinct().ToList();
        }
    }
}
