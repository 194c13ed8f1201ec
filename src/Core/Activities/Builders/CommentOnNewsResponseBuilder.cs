/*
 * Builds the response for a comment a user posted on a news item. The news is fetched through a
 * news provider resolved from the shared container, not from the bulk loaders, while the
 * commentator still comes from the user loader. A missing news item or commentator throws. A
 * comment that no longer sits on the news is logged and yields null, so callers must handle a null
 * response.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Containers;
using Common.Core.Activities.BulkLoaders;
using Common.Core.Activities.Models;
using Common.Datas.CollectionFactories.Activities;
using Common.Exceptions;
using Common.Providers.FNews;
using Common.SharedObject;
using Common.SharedObject.Conversations;
using Common.SharedObject.ENews;
using NLog;
using Unity;

namespace Common.Core.Activities.Builders
{
    public class CommentOnNewsResponseBuilder : ActivityResponseBuilder
    {
        private readonly INewsProvider _newsProvider;
        public CommentOnNewsResponseBuilder(ILogger logger, ActivityData activity, ICollection<IEnititiesBulkLoader> loaders) : base(logger, activity, loaders)
        {
            // Resolved once when the builder is created, so every call to CreateActivityResponse
            // on this instance uses the same provider.
            _newsProvider = UnityContainerCommon.GetContainer().Resolve<INewsProvider>();
        }

        public override ActivityResponse CreateActivityResponse()
        {
            CheckArgumentNullException();
            var localActivity = ActivityData as CommentOnNewsData;
            if (localActivity == null)
            {
                throw new InvalidCastException("ActivityData");
            }
            var userLoader = GetUserLoader();
            var news = _newsProvider.GetNews(localActivity.NewsId);
            if (news == null)
            {
                // A missing news item gets its own exception type carrying the news id, unlike the
                // generic exceptions used for users.
                throw new NewsNotExistException(localActivity.NewsId);
            }
            var commentator = userLoader.GetEntityItem(localActivity.CommentatorId) as UserConversations;
            if (commentator == null)
            {
                throw new Exception($"user with {localActivity.CommentatorId} does longer exist");
            }
            // The comment is matched by id among the news item's comments.
            var comment = news.Comments.FirstOrDefault(a=>a.Id == localActivity.CommentId);
            if (comment != null)
            {
                var response = new CommentOnNewsResponse(ActivityResponseFactory.Create(localActivity))
                {
                    News = new UserNews(news),                    Commentator = UserDataReducer.GetUser(commentator), Comment = comment
                };
                return response;
            }
            Logger.Error($"activity with {localActivity.CommentId} but related comment does longer exist");
            return null;
        }
    }
}
