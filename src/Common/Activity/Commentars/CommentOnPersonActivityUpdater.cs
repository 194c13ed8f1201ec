/*
 * Records a comment on a person. Add builds a CommentOnPersonData on
 * ActivityFactory.Create(User.Id) and passes it to the inherited Add.
 */
using System;
using Common.Datas.CollectionFactories.Activities;
using Common.SharedObject.Conversations;

namespace Common.Updaters.Activities
{
    public class CommentOnPersonActivityUpdater : CommentActivityUpdater, ICommentOnEntityActivityUpdater
    {
        public CommentOnPersonActivityUpdater(UserConversations user) : base(user)
        {
        }

        public void Add(Guid commentId, string personId, string commentatorId)
        {
            // personId is stored as PersonId.
            var activity = new CommentOnPersonData(ActivityFactory.Create(User.Id))
            {
                CommentId = commentId,
                PersonId = personId,
                CommentatorId = commentatorId
            };

            Add(activity);
        }
    }
}
