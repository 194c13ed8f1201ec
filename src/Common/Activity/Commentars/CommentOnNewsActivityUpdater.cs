/*
 * Records a comment on a news item. The record is a CommentOnNewsData built on
 * ActivityFactory.Create(User.Id) and handed to the inherited Add.
 */
using System;
using Common.Datas.CollectionFactories.Activities;
using Common.SharedObject.Conversations;

namespace Common.Updaters.Activities
{
    public class CommentOnNewsActivityUpdater : CommentActivityUpdater, ICommentOnEntityActivityUpdater
    {
        public CommentOnNewsActivityUpdater(UserConversations user) : base(user)
        {
        }

        public void Add(Guid commentId, string newsId, string commentatorId)
        {
            // newsId is stored as NewsId.
            var activity = new CommentOnNewsData(ActivityFactory.Create(User.Id))
            {
                CommentId = commentId,
                NewsId = newsId,
                CommentatorId = commentatorId
            };

            Add(activity);
        }
    }
}
