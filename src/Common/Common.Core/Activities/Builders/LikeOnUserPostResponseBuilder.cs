/*
 * Produces the response for a like on a user post: the post, the liker, the like and a second user
 * named by the activity's UserId. The post and both users come through the base class's bulk
 * loaders. The post is returned as loaded, while the users are reduced with GetUser. Any entity
 * that cannot be found throws a plain Exception; a like that is not among the post's likes is
 * logged and null is returned.
 */
using Common.Core.Activities.Reducers;
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Core.Activities.BulkLoaders;
using Common.Core.Activities.Models;
using Common.Datas.CollectionFactories.Activities;
using Common.SharedObject.Conversations;
using NLog;

namespace Common.Core.Activities.Builders
{
    public class LikeOnUserPostResponseBuilder : ActivityResponseBuilder
    {
        public LikeOnUserPostResponseBuilder(ILogger logger, ActivityData activity, ICollection<IEnititiesBulkLoader> loaders)
            : base(logger, activity, loaders)
        {
        }

        #region public method

        public override ActivityResponse CreateActivityResponse()
        {
            CheckArgumentNullException();

            var localActivity = ActivityData as LikeOnUserPostData;

            if (localActivity == null)
            {
                throw new InvalidCastException("ActivityData");
            }

            var userPostLoader = GetUserPostLoader();
            var userLoader = GetUserLoader();
            var userPost = userPostLoader.GetEntityItem(localActivity.UserPostId) as Users.UserPosts.Models.UserPost;

            if (userPost == null)
            {
                throw new Exception(string.Format("userPost with {0} does longer exist", localActivity.UserPostId));
            }

            var liker = userLoader.GetEntityItem(localActivity.LikerId) as UserConversations;

            if (liker == null)
            {
                throw new Exception(string.Format("user with {0} does longer exist", localActivity.LikerId));
            }

            // The same loader serves LikerId and UserId; when the two are equal, one user is
            // looked up twice and fills both response fields.
            var user = userLoader.GetEntityItem(localActivity.UserId) as UserConversations;

            if (user == null)
            {
                throw new Exception(string.Format("user with {0} does longer exist", localActivity.UserId));
            }

            // A post whose Likes is null gives a null like here and so takes the logged,
            // null-result path.
            var like = userPost.Likes?.FirstOrDefault(a => a.Liker == localActivity.LikerId);

            if (like != null)
            {
                return new LikeOnUserPostResponse(ActivityResponseFactory.Create(localActivity))
                {
                    UserPost = userPost,
                    Liker = liker.GetUser(),
                    Like = like,
                    User = user.GetUser()
                };
            }

            Logger.Error(string.Format("activity with {0} but related like does longer exist", localActivity.LikerId));

            return null;
        }

        #endregion
    }
}
