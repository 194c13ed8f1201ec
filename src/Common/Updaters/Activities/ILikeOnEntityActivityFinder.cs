/*
 * Finds the activity in a sequence where a liker liked an element, and exposes the match test for
 * one activity by element and liker ids.
 */
using System.Collections.Generic;
using Common.Datas.CollectionFactories.Activities;

namespace Common.Updaters.Activities
{
    public interface ILikeOnEntityActivityFinder
    {
        ActivityData Find(IEnumerable<ActivityData> activities, string elementId ,string likerId);
        bool ActivityPredicate(ActivityData activity, string elementId, string likerId);
    }
}
