/*
 * Records reactions to comments on category notes as user activities. The finder recognises only
 * ReactionOnCommentCategoryData carrying a given reaction id. The updater resolves that finder
 * from the common container under the name taken from ReactionActivityType.CategoryNote and uses
 * it in Remove. Add builds a new record on every call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Datas.CollectionFactories.Activities;
using Common.Containers;

using Common.SharedObject.Conversations;
using Unity;

namespace Common.Updaters.Activities
{
    public class ReactionOnCommentCategoryActivityFinder : IReactionActivityFinder
    {
        #region Implementation of IReactionActivityFinder

        public ActivityData Find(IEnumerable<ActivityData> activities, Guid reactionId)
        {
            if (activities == null)
                return null;

            return activities.FirstOrDefault(a => ActivityPredicate(a, reactionId));
        }

        public bool ActivityPredicate(ActivityData activity, Guid reactionId)
        {
            var act = activity as ReactionOnCommentCategoryData;

            return act != null && act.ReactionId == reactionId;
        }

        #endregion
    }

    public class ReactionOnCommentCategoryUpdater : UserActivityUpdater, IReactionOnCommentCategoryUpdater
    {
        private readonly IReactionActivityFinder _activityFinder;

        public ReactionOnCommentCategoryUpdater(UserConversations user)
            : base(user)
        {
            // The named resolution picks the finder registered for category notes. The same
            // interface is resolved under other names by the movie and role-note updaters.
            _activityFinder = UnityContainerCommon.GetContainer().Resolve<IReactionActivityFinder>(ReactionActivityType.CategoryNote.ToString());
        }


        public void Add(Guid reactionId, string movieId, Guid commentParentId, Guid categoryNoteId, string reactionUserId, string commentatorParentId, string categoryNoterId)
        {
            var activity = new ReactionOnCommentCategoryData(ActivityFactory.Create(User.Id))
                             {
                                 ReactionId = reactionId,
                                 MovieId = movieId,
                                 CommentParentId = commentParentId,
                                 CategoryNoteId = categoryNoteId,
                                 ReactionUserId = reactionUserId,
                                 CommentatorParentId = commentatorParentId,
                                 CategoryNoterId = categoryNoterId
                             };

            // No lookup happens before adding, so two calls with the same reactionId leave two
            // records, and Remove later clears both from the user's list.
            User.Activities.Add(activity);

            // The user is saved first, and only then is the activity passed to
            // ActivityUpdater.Add.
            UserUpdater.UpdateUser(User);

            ActivityUpdater.Add(activity);
        }

        public void Remove(Guid reactionId)
        {
            var activity = _activityFinder.Find(User.Activities, reactionId);
            User.Activities.RemoveAll(a => _activityFinder.ActivityPredicate(a, reactionId));
            // The user is saved even when nothing matched. Only when a match was found is the
            // first one's Id removed through ActivityUpdater.
            UserUpdater.UpdateUser(User);

            if (activity == null)
                return;

            ActivityUpdater.Remove(activity.Id);
        }
    }
}
