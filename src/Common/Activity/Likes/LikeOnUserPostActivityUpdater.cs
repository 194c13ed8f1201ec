/*
 * User post likes: GetActivity builds a LikeOnUserPostData with entityId stored as UserPostId.
 */
using Common.Datas.CollectionFactories.Activities;
using Common.SharedObject.Conversations;

namespace Common.Updaters.Activities
{
    public class LikeOnUserPostActivityUpdater :  LikeOnEntityActivityUpdater
    {
        public LikeOnUserPostActivityUpdater(UserConversations user) : base(user)
        {
        }

        /// <summary>
        /// Remove resolves its finder under the name "UserPost".
        /// </summary>
        protected override LikeOnEnityActivityType GetEntityType()
        {
            return LikeOnEnityActivityType.UserPost;
        }

        protected override ActivityData GetActivity(string entityId,string likerId)
        {
             return  new LikeOnUserPostData(ActivityFactory.Create(User.Id))
            {
                UserPostId = entityId,
                LikerId = likerId
            };

        }
    }
}
