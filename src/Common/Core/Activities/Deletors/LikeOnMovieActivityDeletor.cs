/*
 * Removes a like-on-movie activity from a user's list once the movie no longer holds a like from
 * the activity's liker. The movie is loaded through the movies provider resolved from Container.
 * An unknown movie id raises MovieNotExistException and does not remove the activity.
 */
using System;
using System.Linq;

using Common.Datas.CollectionFactories.Activities;
using Common.Exceptions;

using Common.Providers.Movies;
using Common.SharedObject.Conversations;

using Unity;

namespace Common.Core.Activities.Deletors
{
    public class LikeOnMovieActivityDeletor : ActivityDeletor, IUserActivityDeletor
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

            LikeOnMovieData LikeOnMovieActivity = activity as LikeOnMovieData ;

            if ( LikeOnMovieActivity == null )
            {
                throw new InvalidCastException ( "activity" ) ;
            }

            var movie = Container.Resolve<IMoviesProvider> ( )
                                 .GetMovieById ( LikeOnMovieActivity.MovieId ) ;

            if ( movie == null )
            {
                throw new MovieNotExistException ( LikeOnMovieActivity.MovieId ) ;
            }

            // This matches on Liker, not on a like id, so any like by the same LikerId keeps the
            // activity. A null Likes list counts as no likes.
            if ( movie.Likes?.FirstOrDefault ( a => a.Liker == LikeOnMovieActivity.LikerId ) != null )
            {
                return false ;
            }

            user.Activities.RemoveAll ( a => a.Id == LikeOnMovieActivity.Id ) ;

            return true ;
        }
        #endregion
    }
}
