/*
 * Records that a user commented on a movie or series critic, by building the activity through the
 * resolved factory and saving it.
 */
using System;
using Common.SharedObject.Conversations;
using Unity;

namespace Common.Updaters.Activities.Critics
{
    public class CommentOnCriticMovieActivityUpdater : CommentActivityUpdater, ICommentOnCriticFilmActivityUpdater
    {
        public CommentOnCriticMovieActivityUpdater(UserConversations user) : base(user)
        {
        }

        public void Add(Guid criticId, string filmId, string userCritic, Guid commentId, string commentatorId,
            CommentOnCriticFilmType type)
        {
            // A new base activity is created for every call, with no lookup of an earlier one, so
            // each comment adds a separate activity.
            var activity = Container.Resolve<ICommentOnCriticFilmFactory>().CreateData(ActivityFactory.Create(User.Id), criticId, filmId, userCritic, commentId, commentatorId, type);
            Add(activity);
        }
    }
}
