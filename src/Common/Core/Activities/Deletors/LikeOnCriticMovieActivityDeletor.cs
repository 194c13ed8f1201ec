/*
 * Removes a like-on-critic activity from a user's list once the critic, or this liker's like on
 * it, is gone. Delete resolves the movies provider from Container and finds the critic by CriticId
 * among the movie's critics. It then looks for a like whose Liker equals the activity's Liker.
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
    public class LikeOnCriticMovieActivityDeletor : ActivityDeletor, IUserActivityDeletor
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

            LikeOnCriticMovieData LikeOnCriticMovieActivity = activity as LikeOnCriticMovieData ;

            if ( LikeOnCriticMovieActivity == null )
            {
                throw new InvalidCastException ( "activity" ) ;
            }

            var movie = Container.Resolve<IMoviesProvider> ( )
                                 .GetMovieById ( LikeOnCriticMovieActivity.MovieId ) ;

            if ( movie == null )
            {
                throw new MovieNotExistException ( LikeOnCriticMovieActivity.MovieId ) ;
            }

            var critic = movie.Critics?.Find ( a => a.Id == LikeOnCriticMovieActivity.CriticId ) ;

            // With no critic there are no likes to check, so the activity is removed at once and
            // true is returned.
            if ( critic == null )
            {
                user.Activities.RemoveAll ( a => a.Id == LikeOnCriticMovieActivity.Id ) ;

                return true ;
            }

            // Example: for an activity with Liker "u1", if the critic's Likes hold an entry by
            // "u1" the call returns false. If Likes is null or has no "u1", the activity is
            // removed.
            if ( critic.Likes?.FirstOrDefault ( a => a.Liker == LikeOnCriticMovieActivity.Liker ) != null )
            {
                return false ;
            }

            user.Activities.RemoveAll ( a => a.Id == LikeOnCriticMovieActivity.Id ) ;

            return true ;
        }
        #endregion
    }
}
