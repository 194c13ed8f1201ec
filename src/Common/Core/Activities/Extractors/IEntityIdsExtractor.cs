/*
 * Contract that extracts entity id strings from a sequence of extractable activity elements.
 */
using Common.Core.Activities.Models;
using Common.Datas.CollectionFactories.Activities;
using System.Collections;
using System.Collections.Generic;

namespace Common.Core.Activities.Extractors
{
    public interface IEntityIdsExtractor
    {
        IEnumerable<string> GetEnityIds(IEnumerable<IExtrableElement> data);
    }
}
