/*
 * Likes or unlikes a news item for a user and keeps the user's like activity in step with it.
 */
using Common.Exceptions;
using Common.Providers.FNews;
using Common.Providers.Users;
using Common.Updaters.Activities;
using Common.Updaters.Likers;
using Common.Updaters.Movies;
using Common.Updaters.Notes;
using Evrifen.Service.Utilities;
using System;
using System.Collections.Generic;
using Unity;

namespace Common.Updaters._News
{
    public class NewsLiker : ItemLiker, IEntityLiker
    {
        /// <summary>
        /// Like and Dislike both go through Action and differ only in the tolike flag.
        /// </summary>
        public void Like(string liker, string entityId)
        {
            Action(liker, entityId, true);
        }

        public void Dislike(string liker, string entityId)
        {
            Action(liker, entityId, false);
        }

        /// <summary>
        /// The liker must be an ObjectId-format id of an existing user and the news must exist, or
        /// an exception is thrown before any change. The like is applied and the news saved first.
        /// Then the activity for the News type is added when tolike is true and removed when it is
        /// false.
        /// </summary>
        private void Action(string liker, string entityId, bool tolike)
        {
            #region Check

            if (!Utility.IsObjectId(liker)) throw new NotSupportedException("liker");

            #endregion

            

            var news = Container.Resolve<INewsProvider>().GetNews(entityId);
            if (news == null) throw new NewsNotExistException(entityId);

          
            var user = Container.Resolve<IUserProvider>().GetUserByIdentifier(liker);

            if (user == null)
                throw new UserNotExistException(liker);

            Container.Resolve<IElementLikeBuilder>().BuildLike(news, liker, tolike);


            Container.Resolve<INewsUpdater>().Update(news);

            

            if (tolike)
            {
                Container.Resolve<ILikeOnEntityActivityUpdater>(
                    LikeOnEnityActivityType.News.ToString(),
                    GetUserParameter(user))
                    .Add(entityId, liker);
            }
            else
            {
                Container.Resolve<ILikeOnEntityActivityUpdater>(
                    LikeOnEnityActivityType.News.ToString(),
                    GetUserParameter(user))
                    .Remove(entityId, liker);
            }
        }
    }
}
