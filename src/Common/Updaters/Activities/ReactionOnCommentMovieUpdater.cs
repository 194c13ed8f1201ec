/*
 * Records reactions to comments on movies as user activities. The finder matches only
 * ReactionOnCommentMovieData by reaction id. The updater resolves that finder from the common
 * container under ReactionActivityType.Movie. Add appends a new record without a lookup, saves the
 * user and passes the record to ActivityUpdater. Remove undoes this for one reaction.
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
    public class ReactionOnCommentMovieActivityFinder : IReactionActivityFinder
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
            var act = activity as ReactionOnCommentMovieData;

            return act != null && act.ReactionId == reactionId;
        }

        #endregion
    }

    public class ReactionOnCommentMovieUpdater : UserActivityUpdater, IReactionOnCommentMovieUpdater
    {
        private readonly IReactionActivityFinder _activityFinder;

        public ReactionOnCommentMovieUpdater(UserConversations user)
            : base(user)
        {
            // Named resolution keyed on the Movie value, so this updater gets the movie-reaction
            // finder rather than the category or role-note one.
            _activityFinder = UnityContainerCommon.GetContainer().Resolve<IReactionActivityFinder>(ReactionActivityType.Movie.ToString());
        }

        public void Add(Guid reactionId, string movieId, Guid parentCommentId, string parentCommentatorUser, string reactionUserId)
        {
            var activity = new ReactionOnCommentMovieData(ActivityFactory.Create(User.Id))
            {
                ReactionId = reactionId,
                MovieId = movieId,
                CommentatorParentId = parentCommentatorUser,
                CommentParentId = parentCommentId,
                ReactionUserId = reactionUserId
            };

            // Appended without checking for an existing record with this reactionId.
            User.Activities.Add(activity);

            UserUpdater.UpdateUser(User);

            ActivityUpdater.Add(activity);
        }

        public void Remove(Guid reactionId)
        {
            var userActivity = _activityFinder.Find(User.Activities, reactionId);

            // Unlike the category and role-note updaters, this Remove saves nothing when no
            // reaction matches.
            if (userActivity == null)
                return;

            // Removal goes by the found activity's Id, not by the predicate. A second record with
            // the same reactionId but its own Id stays in User.Activities.
            User.Activities.RemoveAll(a => a.Id == userActivity.Id);

            UserUpdater.UpdateUser(User);

            ActivityUpdater.Remove(userActivity.Id);
        }
    }
}
