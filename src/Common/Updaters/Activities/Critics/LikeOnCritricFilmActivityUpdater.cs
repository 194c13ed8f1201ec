/*
 * Records a like on a movie or series critic, building the activity through the resolved like
 * factory.
 */
using System;
using Common.SharedObject.Conversations;
using Unity;

namespace Common.Updaters.Activities.Critics
{
    public class LikeOnCritricFilmActivityUpdater : LikeOnCriticEntityActivityUpdater, ILikeOnCritricFilmActivityUpdater
    {
        public LikeOnCritricFilmActivityUpdater(UserConversations user) : base(user)
        {
        }

        /// <summary>
        /// No lookup is done before creating, so liking the same critic twice adds two activities.
        /// The type must be one of the like values or the factory throws.
        /// </summary>
        public void Add(string ownerCritic, string filmId, Guid criticId, string liker, ICriticOnEnityType type)
        {
            var activity = Container.Resolve<ILikeOnCriticFilmFactory>().CreateData(ActivityFactory.Create(User.Id), criticId, filmId, ownerCritic, liker, type);
            Add(activity);
        }
    }
}
