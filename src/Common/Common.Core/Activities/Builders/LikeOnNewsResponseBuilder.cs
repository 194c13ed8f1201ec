/*
 * Builds the response for a like on a news item, pairing the news, the liking user and the
 * matching like. Unlike the loader-based builders, it fetches the news on demand from an
 * INewsProvider resolved from the container. The user still comes from the base class's user
 * loader. Missing news or a missing user raises the dedicated not-exist exceptions, while a like
 * absent from the news is logged and null is returned.
 */
using Common.Core.Activities.Reducers;
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Core.Activities.BulkLoaders;
using Common.Core.Activities.Models;
using Common.Datas.CollectionFactories.Activities;
using Common.Exceptions;
using Common.Providers.FNews;
using Common.SharedObject.Conversations;
using Common.SharedObject.ENews;
using NLog;
using Unity;

namespace Common.Core.Activities.Builders
{
    public class LikeOnNewsResponseBuilder : ActivityResponseBuilder
    {
        public LikeOnNewsResponseBuilder(ILogger logger, ActivityData activity, ICollection<IEnititiesBulkLoader> loaders) : base(logger, activity, loaders)
        {
        }

        #region public method

        public override ActivityResponse CreateActivityResponse()
        {
            CheckArgumentNullException();

            var localActivity = ActivityData as LikeOnNewsData;

            if (localActivity == null)
            {
                throw new InvalidCastException("ActivityData");
            }

            var userLoader = GetUserLoader();
            // The news is resolved per call through the container rather than a bulk loader, so
            // each build makes its own provider lookup.
            var news = Container.Resolve<INewsProvider>().GetNews(localActivity.NewsId);

            if (news == null)
            {
                throw new NewsNotExistException(localActivity.NewsId);
            }

            var user = userLoader.GetEntityItem(localActivity.LikerId) as UserConversations;

            if (user == null)
            {
                throw new UserNotExistException(localActivity.LikerId);
            }

            var like = news.Likes.FirstOrDefault(a => a.Liker == localActivity.LikerId);

            if (like != null)
            {
                // The news is wrapped in UserNews for the response instead of being passed on as
                // the provider's object.
                return new LikeOnNewsResponse(ActivityResponseFactory.Create(localActivity))
                {
                    News = new UserNews(news),
                    Liker = user.GetUser(),
                    Like = like
                };
            }

            Logger.Error(string.Format("activity with {0} but related like does longer exist", localActivity.LikerId));

            return null;
        }

        #endregion
    }
}
