/*
 * Removes a like-on-news activity from a user's list once the news item no longer holds a like
 * from the activity's liker. The news item comes from the news provider resolved from Container.
 * If it cannot be found, the call throws and does not remove the activity.
 */
using System;
using System.Linq;

using Common.Datas.CollectionFactories.Activities;
using Common.Exceptions;

using Common.Providers.FNews;
using Common.SharedObject.Conversations;

using Unity;

namespace Common.Core.Activities.Deletors
{
    public class LikeOnNewsActivityDeletor : ActivityDeletor, IUserActivityDeletor
    {
        #region Methods
        public bool Delete ( UserConversations user, string activityId )
        {
            if ( user == null )
            {
                throw new ArgumentNullException ( "user" ) ;
            }

            ActivityData activity = user.Activities?.FirstOrDefault ( a => a.Id == activityId ) ;

            if ( activity == null )
            {
                return false ;
            }

            LikeOnNewsData LikeOnNewsActivity = activity as LikeOnNewsData ;

            if ( LikeOnNewsActivity == null )
            {
                throw new InvalidCastException ( "activity" ) ;
            }

            var news = Container.Resolve<INewsProvider> ( )
                                .GetNews ( LikeOnNewsActivity.NewsId ) ;

            if ( news == null )
            {
                throw new MovieNotExistException ( LikeOnNewsActivity.NewsId ) ;
            }

            // If Likes is null, this test yields null, so the like counts as gone and the activity
            // is removed.
            if ( news.Likes?.FirstOrDefault ( a => a.Liker == LikeOnNewsActivity.LikerId ) != null )
            {
                return false ;
            }

            user.Activities.RemoveAll ( a => a.Id == LikeOnNewsActivity.Id ) ;

            return true ;
        }
        #endregion
    }
}
