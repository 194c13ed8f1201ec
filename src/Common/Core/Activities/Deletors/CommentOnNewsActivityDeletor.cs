/*
 * Removes a comment-on-news activity from a user's list once its comment is no longer on the news
 * item. The news item comes from the news provider resolved from Container. A news id that finds
 * nothing raises an exception and does not remove the activity.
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
    public class CommentOnNewsActivityDeletor : ActivityDeletor, IUserActivityDeletor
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

            // An activity with this id but of another type is treated as an error, not a miss, so
            // it throws instead of returning false.
            CommentOnNewsData CommentOnNewsActivity = activity as CommentOnNewsData ;

            if ( CommentOnNewsActivity == null )
            {
                throw new InvalidCastException ( "activity" ) ;
            }

            var news = Container.Resolve<INewsProvider> ( )
                                .GetNews ( CommentOnNewsActivity.NewsId ) ;

            if ( news == null )
            {
                throw new MovieNotExistException ( CommentOnNewsActivity.NewsId ) ;
            }

            // Example: for comment "c9", a news item that still lists "c9" keeps the activity and
            // returns false; otherwise the activity is removed.
            if ( news.Comments?.FirstOrDefault ( a => a.Id == CommentOnNewsActivity.CommentId ) != null )
            {
                return false ;
            }

            user.Activities.RemoveAll ( a => a.Id == CommentOnNewsActivity.Id ) ;

            return true ;
        }
        #endregion
    }
}
