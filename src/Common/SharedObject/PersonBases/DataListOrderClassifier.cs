/*
 * Reorders destination in place so that items whose Id also appears in source come first, in
 * source order, and the rest follow in their existing order. For example, source Ids [b, a] and
 * destination [a, c, b] give [b, a, c].
 */
using System.Collections.Generic;
using System.Linq;

namespace Common.SharedObject.PersonBases
{
    public class DataListOrderClassifier : IDataListOrderClassifier
    {
        public void Complete<T>(List<T> source, List<T> destination)
        {
            var sourceIds = source.Select(b => (b as Data).Id).ToList();
            var notExists = destination.Where(a => !sourceIds.Contains((a as Data).Id)).ToList();
            // Each item is cast to Data, and IndexOf gives the first position of a repeated Id.
            // OrderBy is stable, so items with the same Id keep their relative order.
            var exists = destination.Where(a => sourceIds.Contains((a as Data).Id)).OrderBy(a => sourceIds.IndexOf((a as Data).Id)).ToList();
            destination.Clear();
            destination.AddRange(exists);
            destination.AddRange(notExists);
      }
    }
}
