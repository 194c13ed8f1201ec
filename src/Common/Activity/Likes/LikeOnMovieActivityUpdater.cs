/*
 * Movie likes: GetActivity builds a LikeOnMovieData on ActivityFactory.Create(User.Id), and
 * GetEntityType returns Movies.
 */
using Common.Datas.CollectionFactories.Activities;
using Common.SharedObject.Conversations;

namespace Common.Updaters.Activities
{
    public class LikeOnMovieActivityUpdater :  LikeOnEntityActivityUpdater
    {
        public LikeOnMovieActivityUpdater(UserConversations user) : base(user)
        {
        }

        /// <summary>
        /// Remove uses the name "Movies" to resolve its finder, so this value and the finder's
        /// registration must agree.
        /// </summary>
        protected override LikeOnEnityActivityType GetEntityType()
        {
            return LikeOnEnityActivityType.Movies;
        }

        protected override ActivityData GetActivity(string entityId,string likerId)
        {
             return  new LikeOnMovieData(ActivityFactory.Create(User.Id))
            {
                MovieId = entityId,
                LikerId = likerId
            };

        }
    }
}
