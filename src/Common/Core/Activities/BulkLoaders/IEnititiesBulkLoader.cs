/*
 * Contract for a loader tagged with an ActivityEntityType that takes a batch of entity ids and
 * then hands out activity entity items by id. Load returns a loader, so calls can be chained.
 */
using Common.Core.Activities.Models;
using Common.SharedObject;
using Common.SharedObject.Conversations;
using System;
using System.Collections.Generic;

namespace Common.Core.Activities.BulkLoaders
{
    public interface IEnititiesBulkLoader
    {
        ActivityEntityType Type { get; }
        IEnititiesBulkLoader Load(IEnumerable<string> entities);
        IActivityEntityItem GetEntityItem(string entityId);
        IEnumerable<IActivityEntityItem> GetEntityItems(IEnumerable<string> entities);
    }
}
