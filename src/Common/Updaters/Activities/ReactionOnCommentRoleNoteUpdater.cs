/*
 * Records reactions to comments on role notes as user activities. The finder matches only
 * ReactionOnCommentRoleNoteData by reaction id. The updater resolves that finder from the common
 * container under ReactionActivityType.RoleNote. Add appends a new record, saves the user and
 * passes the record to ActivityUpdater. Remove clears every match from the user's list, saves the
 * user and removes the first match's Id from ActivityUpdater.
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
    public class ReactionOnCommentRoleNoteActivityFinder : IReactionActivityFinder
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
            var act = activity as ReactionOnCommentRoleNoteData;

            return act != null && act.ReactionId == reactionId;
        }

        #endregion
    }

    public class ReactionOnCommentRoleNoteUpdater : UserActivityUpdater, IReactionOnCommentRoleNoteUpdater
    {
        private readonly IReactionActivityFinder _activityFinder; 

        public ReactionOnCommentRoleNoteUpdater(UserConversations user)
            : base(user)
        {
            // Uses the RoleNote name, so only role-note reaction records are found by Remove.
            _activityFinder = UnityContainerCommon.GetContainer().Resolve<IReactionActivityFinder>(ReactionActivityType.RoleNote.ToString());
        }


        #region Implementation of IReactionOnCommentUpdater

        /// <summary>
        /// roleNoterId comes before commentatorParentId here, the reverse of the category updater's
        /// order. Callers must follow this signature, since values are assigned by property name
        /// below.
        /// </summary>
        public void Add(Guid reactionid, string movieId, Guid commentParentId, Guid roleNoteId, string reactionUserId, string roleNoterId, string commentatorParentId)
        {
            var activity = new ReactionOnCommentRoleNoteData(ActivityFactory.Create(User.Id))
            {
                ReactionId = reactionid,
                MovieId = movieId,
                CommentParentId = commentParentId,
                RoleNoteId = roleNoteId,
                ReactionUserId = reactionUserId,
                RoleNoterId = roleNoterId,
                CommentatorParentId = commentatorParentId
            };

            // No lookup first, so repeated calls with one reaction id add duplicate records.
            User.Activities.Add(activity);

            UserUpdater.UpdateUser(User);

            // ActivityUpdater.Add runs only after the user has been saved with the new record.
            ActivityUpdater.Add(activity);
        }

        public void Remove(Guid reactionId)
        {
            var activity = _activityFinder.Find(User.Activities, reactionId);
            // RemoveAll uses the predicate, so every record with this reaction id leaves the list,
            // while only the first one's Id is passed to ActivityUpdater.Remove.
            User.Activities.RemoveAll(a => _activityFinder.ActivityPredicate(a, reactionId));
            UserUpdater.UpdateUser(User);

            if (activity == null)
                return;

            ActivityUpdater.Remove(activity.Id);
        }

        #endregion
    }
}
