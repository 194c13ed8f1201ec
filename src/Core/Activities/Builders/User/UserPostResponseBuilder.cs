/*
 * Builds the feed response for an activity in which a user published a post. It casts the activity
 * to its post form, loads the post and the author through the base class's loaders, and throws if
 * either is missing. It then returns the post exactly as loaded, together with a reduced view of
 * the user.
 */
using Common.Core.Activities.BulkLoaders;
using Common.Core.Users.UserPosts.Models;
using Common.Datas.CollectionFactories.Activities;
using Common.SharedObject.Conversations;
using System;
using System.Collections.Generic;
using Common.Core.Activities.Models;

namespace Common.Core.Activities.Builders
{
    public class UserPostResponseBuilder : ActivityResponseBuilder
    {
        #region Methods

        public UserPostResponseBuilder(NLog.ILogger logger, ActivityData activity, ICollection<IEnititiesBulkLoader> loaders) : base(logger, activity, loaders)
        {
        }

        public override ActivityResponse CreateActivityResponse()
        {
            this.CheckArgumentNullException();

            // Any activity data that is not UserPostData becomes null here and is rejected just
            // below.
            var localActivity = this.ActivityData as UserPostData;
            if (localActivity == null)
            {
                throw new InvalidCastException("ActivityData");
            }

            var userPostLoader = this.GetUserPostLoader();
            var userLoader = this.GetUserLoader();

            // The as-cast makes a missing id and an entity of another type end in the same
            // exception.
            var userPost = userPostLoader.GetEntityItem(localActivity.UserPostId) as UserPost;
            if (userPost == null)
            {
                throw new Exception($"UserPost with {localActivity.UserPostId} does longer exist");
            }

            var user = userLoader.GetEntityItem(localActivity.UserId) as UserConversations;

            if (user == null)
            {
                throw new Exception($"user with {localActivity.UserId} does longer exist");
            }

            // The base response fields come from the shared factory applied to the activity; only
            // the post and the reduced user are added on top.
            var response = new UserPostResponse(this.ActivityResponseFactory.Create(localActivity))
            {
                UserPost = userPost,
                User = UserDataReducer.GetUser(user),
            };
            return response;
        }
        #endregion
    }
    
}
