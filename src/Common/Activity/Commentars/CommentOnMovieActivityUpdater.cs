/*
 * Records a comment on a movie. Add builds a CommentOnMovieData on ActivityFactory.Create(User.Id)
 * and passes it to the inherited Add.
 */
using System;
using Common.Datas.CollectionFactories.Activities;
using Common.SharedObject.Conversations;

namespace Common.Updaters.Activities
{
    /// <summary>
    /// Implements ICommentOnEntityActivityUpdater, whose Add takes a comment Guid, an entity id and
    /// a commentator id. The news, person, series, user post and user ranking updaters implement
    /// the same interface.
    /// </summary>
    public class CommentOnMovieActivityUpdater : CommentActivityUpdater, ICommentOnEntityActivityUpdater
    {
        public CommentOnMovieActivityUpdater(UserConversations user) : base(user)
        {
        }

        public void Add(Guid commentId, string movieId, string commentatorId)
        {
            var activity = new CommentOnMovieData(ActivityFactory.Create(User.Id))
            {
                CommentId = commentId,
                MovieId = movieId,
                CommentatorId = commentatorId
            };

            Add(activity);
        }
    }
}
