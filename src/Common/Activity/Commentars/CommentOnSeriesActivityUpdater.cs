/*
 * Records a comment on a series. Add builds a CommentOnSeriesData on
 * ActivityFactory.Create(User.Id) and hands it to the inherited Add.
 */
using System;
using Common.Datas.CollectionFactories.Activities;
using Common.SharedObject.Conversations;

namespace Common.Updaters.Activities
{
    public class CommentOnSeriesActivityUpdater : CommentActivityUpdater, ICommentOnEntityActivityUpdater
    {
        public CommentOnSeriesActivityUpdater(UserConversations user) : base(user)
        {
        }

        public void Add(Guid commentId, string seriesId, string commentatorId)
        {
            // seriesId is stored as SeriesId.
            var activity = new CommentOnSeriesData(ActivityFactory.Create(User.Id))
            {
                CommentId = commentId,
                SeriesId = seriesId,
                CommentatorId = commentatorId

            };

            Add(activity);
        }
    }
}
