/*
 * Records a comment on a user post. The record is a CommentOnUserPostData built on
 * ActivityFactory.Create(User.Id) and passed to the inherited Add.
 */
using System;
using Common.Datas.CollectionFactories.Activities;
using Common.SharedObject.Conversations;

namespace Common.Updaters.Activities
{
    public class CommentOnUserPostUpdater : CommentActivityUpdater, ICommentOnEntityActivityUpdater
    {
        public CommentOnUserPostUpdater(UserConversations user) : base(user)
        {
        }

        public void Add(Guid commentId, string entityId,string commentatorId)
        {
            // The generic entityId is stored as UserPostId.
            var activity = new CommentOnUserPostData(ActivityFactory.Create(User.Id))
            {
                CommentId = commentId,
                UserPostId = entityId,              
                CommentatorId = commentatorId
            };

            Add(activity);
        }
    }
}
