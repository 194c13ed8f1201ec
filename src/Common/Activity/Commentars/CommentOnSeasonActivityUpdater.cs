/*
 * Records a comment on a season, addressed by series id and season id. The record is a
 * CommentOnSeasonData built on ActivityFactory.Create(User.Id) and passed to the inherited Add.
 */
using System;
using Common.Datas.CollectionFactories.Activities;
using Common.SharedObject.Conversations;

namespace Common.Updaters.Activities
{
    public class CommentOnSeasonActivityUpdater : CommentActivityUpdater, ICommentOnSeasonActivityUpdater
    {
        public CommentOnSeasonActivityUpdater(UserConversations user) : base(user)
        {
        }

        public void Add(Guid commentId, string seriesId, string seasonId, string commentatorId)
        {
            var activity = new CommentOnSeasonData(ActivityFactory.Create(User.Id))
            {
                CommentId = commentId,
                SeriesId = seriesId,
                SeasonId = seasonId,
                CommentatorId = commentatorId
            };

            Add(activity);
        }
    }
}
