/*
 * Records a comment on a movie's role note. Add builds a CommentOnMovieRoleNoteData seeded by
 * ActivityFactory.Create(User.Id) and passes it to the inherited Add.
 */
using System;
using Common.Datas.CollectionFactories.Activities;
using Common.SharedObject.Conversations;

namespace Common.Updaters.Activities
{
    public class CommentOnRoleNoteUpdater : CommentActivityUpdater, ICommentOnMovieRoleNoteUpdater
    {
        public CommentOnRoleNoteUpdater(UserConversations user) : base(user)
        {
        }

        public void Add(Guid commentId, string movieId, Guid roleNoteId, string commentatorId, string roleNoterId)
        {
            // roleNoteId goes into the RoleNote property, and roleNoterId goes into RoleNoterId.
            var activity = new CommentOnMovieRoleNoteData(ActivityFactory.Create(User.Id))
            {
                CommentId = commentId,
                MovieId = movieId,
                RoleNote = roleNoteId,
                CommentatorId = commentatorId,
                RoleNoterId = roleNoterId
            };

            Add(activity);
        }
    }
}
