/*
 * Puts destination in source order through the container's order classifier, then appends every
 * source item whose Id is still absent. Destination ends with its own items followed by the source
 * items it lacked.
 */
using System.Collections.Generic;
using System.Linq;
using Common.Containers;
using Unity;

namespace Common.SharedObject.PersonBases
{
    public class MissingDataListCompletor : IMissingDataListCompletor
    {
        public void Complete<T>(List<T> source, List<T> destination)
        {
            UnityContainerCommon.GetContainer().Resolve<IDataListOrderClassifier>().Complete(source,destination);
            // This runs after the reorder, so the appended items land after all existing ones, in
            // source order.
            var missingDatas = source.Where(a => destination.All(b => (a as Data).Id != (b as Data).Id)).ToList();
            if (!missingDatas.Any())
                return;
            destination.AddRange(missingDatas);
        }
    }
}
