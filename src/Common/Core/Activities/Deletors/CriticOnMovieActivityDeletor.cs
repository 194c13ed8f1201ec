/*
 * Removes a critic-on-movie activity from a user's list once the critic it names is no longer on
 * the movie. Delete finds the activity and loads the movie through the movies provider from
 * Container. It then searches the movie's critics for the activity's CriticId.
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
    public class CriticOnMovieActivityDeletor : ActivityDeletor, IUserActivityDeletor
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

            CriticOnMovieData CriticOnMovieActivity = activity as CriticOnMovieData ;

            if ( CriticOnMovieActivity == null )
            {
                throw new InvalidCastException ( "activity" ) ;
            }

            var movie = Container.Resolve<IMoviesProvider> ( )
                                 .GetMovieById ( CriticOnMovieActivity.MovieId ) ;

            if ( movie == null )
            {
                throw new MovieNotExistException ( CriticOnMovieActivity.MovieId ) ;
            }

            // If Critics is null, this gives null, so the critic counts as removed and the
            // activity is deleted.
            var critic = movie.Critics?.Find ( a => a.Id == CriticOnMovieActivity.CriticId ) ;

            // The critic still exists, so the activity stays and the call reports that nothing was
            // removed.
            if ( critic != null )
            {
                return false ;
            }


            user.Activities.RemoveAll ( a => a.Id == CriticOnMovieActivity.Id ) ;

            return true ;
        }
        #endregion
    }
}
