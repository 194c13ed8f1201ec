/*
 * Finder contract keyed by role note Guid: Find selects one ActivityData from a sequence, and
 * ActivityPredicate tests a single activity.
 */
using System;
using System.Collections.Generic;
using Common.Datas.CollectionFactories.Activities;

namespace Common.Updaters.Activities
{
    public interface INoteOnRoleActivityFinder 
    {
        ActivityData Find(IEnumerable<ActivityData> activities, Guid roleNoteId);

        Boolean ActivityPredicate(ActivityData activity, Guid roleNoteId);
    }
}
