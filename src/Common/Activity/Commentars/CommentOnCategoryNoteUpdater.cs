/*
 * Records a comment on a movie's category note. Add builds a CommentOnCategoryNoteData on
 * ActivityFactory.Create(User.Id) and passes it to the inherited Add.
 */
using System;
using Common.Datas.CollectionFactories.Activities;
using Common.SharedObject.Conversations;

namespace Common.Updaters.Activities
{
    public class CommentOnCategoryNoteUpdater : CommentActivityUpdater, ICommentOnCategoryNoteUpdater
    {
        public CommentOnCategoryNoteUpdater(UserConversations user) : base(user)
        {
        }

        public void Add(Guid commentId, string movieId, Guid categoryNoteId, string commentatorId, string catategoryNoterId)
        {
            // The result of ActivityFactory.Create seeds the record. The initializer then sets the
            // ids, and catategoryNoterId ends up in CategoryNoterId.
            var activity = new CommentOnCategoryNoteData(ActivityFactory.Create(User.Id))
            {
                CommentId = commentId,
                MovieId = movieId,
                CategoryNoteId = categoryNoteId,
                CommentatorId = commentatorId,
                CategoryNoterId = catategoryNoterId
            };

            Add(activity);
        }
    }
}
