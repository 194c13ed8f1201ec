/*
 * Records a comment on a user ranking. The record is a CommentOnUserRankingData built on
 * ActivityFactory.Create(User.Id) and passed to the inherited Add.
 */
using System;
using Common.Datas.CollectionFactories.Activities;
using Common.SharedObject.Conversations;

namespace Common.Updaters.Activities
{
    public class CommentOnUserRankingUpdater : CommentActivityUpdater, ICommentOnEntityActivityUpdater
    {
        public CommentOnUserRankingUpdater(UserConversations user) : base(user)
        {
        }

        public void Add(Guid commentId, string entityId,string commentatorId)
        {
            // The generic entityId is stored as UserRankingId.
            var activity = new CommentOnUserRankingData(ActivityFactory.Create(User.Id))
            {
                CommentId = commentId,
                UserRankingId = entityId,              
                CommentatorId = commentatorId
            };

            Add(activity);
        }
    }
}
