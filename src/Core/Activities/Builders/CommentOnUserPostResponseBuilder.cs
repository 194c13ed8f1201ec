/*
 * Builds the response for a comment on a user post. The post, the commentator and the post's user
 * are read from the bulk loaders by id, and each must resolve to the expected type or the method
 * throws. The comment is then searched by id among the post's comments. A vanished comment is
 * logged and returns null rather than throwing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Core.Activities.BulkLoaders;
using Common.Core.Activities.Models;
using Common.Core.Users.UserPosts.Models;
using Common.Datas.CollectionFactories.Activities;
using Common.SharedObject;
using Common.SharedObject.Conversations;
using NLog;

namespace Common.Core.Activities.Builders
{
    public class CommentOnUserPostResponseBuilder : ActivityResponseBuilder
    {
        public CommentOnUserPostResponseBuilder(ILogger logger, ActivityData activity, ICollection<IEnititiesBulkLoader> loaders) : base(logger, activity, loaders)
        {
        }

        public override ActivityResponse CreateActivityResponse()
        {
            // The base-class guard runs before the cast.
            CheckArgumentNullException();
            var localActivity = ActivityData as CommentOnUserPostData;
            if (localActivity == null)
            {
                throw new InvalidCastException("ActivityData");
            }
            var userPostLoader = GetUserPostLoader();
            var userLoader = GetUserLoader();
            // A null from the loader, or an entity that is not a UserPost, both stop the build
            // with an exception.
            var userPost = userPostLoader.GetEntityItem(localActivity.UserPostId) as UserPost;
            if (userPost == null)
            {
                throw new Exception($"UserRanking with {localActivity.UserPostId} does longer exist");
            }
            var commentator = userLoader.GetEntityItem(localActivity.CommentatorId) as UserConversations;
            if (commentator == null)
            {
                throw new Exception($"user with {localActivity.CommentatorId} does longer exist");
            }
            // UserId goes through the same user loader as CommentatorId; when both ids are equal,
            // the same user fills both response fields.
            var user = userLoader.GetEntityItem(localActivity.UserId) as UserConversations;
            if (user == null)
            {
                throw new Exception($"user with {localActivity.UserId} does longer exist");
            }
            // A null Comments list counts as "comment not found", so it ends in the logged null
            // result rather than an exception.
            var comment = userPost.Comments?.FirstOrDefault(a => a.Id == localActivity.CommentId);
            if (comment == null)
            {
                Logger.Error($"activity with {localActivity.CommentId} exist but related comment does longer exist");
                return null;
            }
            var response = new CommentOnUserPostResponse(ActivityResponseFactory.Create(localActivity))
            {
                Commentator = UserDataReducer.GetUser(commentator), User = UserDataReducer.GetUser(user), Comment  = comment, UserPost = userPost
            };
            return response;
        }
    }
}
