/*
 * Contract that takes extractable activity elements and returns the entity bulk loaders to use for
 * them.
 */
using Common.Core.Activities.Models;
using Common.Datas.CollectionFactories.Activities;
using System.Collections.Generic;

namespace Common.Core.Activities.BulkLoaders
{
    public interface IBulkLoadersAggregator
    {
        IEnumerable<IEnititiesBulkLoader> GetLoaders(IEnumerable<IExtrableElement> elements);
    }
}
