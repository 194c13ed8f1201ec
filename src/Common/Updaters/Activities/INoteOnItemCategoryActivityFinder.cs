/*
 * Finder contract keyed by category note Guid: Find selects one ActivityData from a sequence, and
 * ActivityPredicate tests a single activity.
 */
using System;
using System.Collections.Generic;
using Common.Datas.CollectionFactories.Activities;

namespace Common.Updaters.Activities
{
    public interface INoteOnItemCategoryActivityFinder
    {
        ActivityData Find(IEnumerable<ActivityData> activities, Guid categoryNoteId);

        Boolean ActivityPredicate(ActivityData activity, Guid categoryNoteId);
    }
}
