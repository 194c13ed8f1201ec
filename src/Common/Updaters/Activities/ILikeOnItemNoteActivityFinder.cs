using System;
using System.Collections.Generic;
using Common.Datas.CollectionFactories.Activities;
using Common.Notes;

namespace Common.Updaters.Activities
{
    /// <summary>
    /// Search inside the community activities informations
    /// regarding a roleNote and a liker
    /// </summary>
    public interface ILikeOnItemNoteActivityFinder
    {
        ActivityData Find(IEnumerable<ActivityData> activities, Guid itemNoteId, string likerId);

        /// <summary>
        /// The Guid is named roleNoteId here and itemNoteId in Find; named arguments must match
        /// each.
        /// </summary>
        Boolean ActivityPredicate(ActivityData activity, Guid roleNoteId, string likerId);
    }
}
