/*
 * User ranking likes: GetActivity builds a LikeOnUserRankingData with entityId stored as
 * UserRankingId.
 */
using Common.Datas.CollectionFactories.Activities;
using Common.SharedObject.Conversations;

namespace Common.Updaters.Activities
{
    public class LikeOnUserRankingActivityUpdater :  LikeOnEntityActivityUpdater
    {
        public LikeOnUserRankingActivityUpdater(UserConversations user) : base(user)
        {
        }

        /// <summary>
        /// Remove resolves its finder under the name "UserRanking", so a finder must be registered
        /// under that name.
        /// </summary>
        protected override LikeOnEnityActivityType GetEntityType()
        {
            return LikeOnEnityActivityType.UserRanking;
        }

        protected override ActivityData GetActivity(string entityId,string likerId)
        {
             return  new LikeOnUserRankingData(ActivityFactory.Create(User.Id))
            {
                UserRankingId = entityId,
                LikerId = likerId
            };

        }
    }
}
