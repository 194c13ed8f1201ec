/*
 * Records a comment on a critic of a series season as a user activity, carrying the series and
 * season ids along with the critic and comment ids.
 */
using System;
using Common.Datas.CollectionFactories.Activities;
using Common.SharedObject.Conversations;

namespace Common.Updaters.Activities.Critics
{
    public class CommentOnCritricSeasonActivityUpdater : CommentActivityUpdater, ICommentOnCritricSeasonActivityUpdater
    {
        public CommentOnCritricSeasonActivityUpdater(UserConversations user) : base(user)
        {
        }

        /// <summary>
        /// Each call creates a new activity without checking for an earlier one; filmId is stored
        /// as SeriesId.
        /// </summary>
        public void Add(string filmId, string userCritic, Guid criticId, Guid commentId, string commenttatorId,
            string seasonId)
        {
            var activity = new CommentOnCriticSeasonData(ActivityFactory.Create(User.Id))
            {
                SeriesId = filmId,
                CriticId = criticId,
                CommentId = commentId,
                SeasonId = seasonId,
                CommentatorId = commenttatorId,
                UserCritic = userCritic
            };

            Add(activity);
        }
    }
}
