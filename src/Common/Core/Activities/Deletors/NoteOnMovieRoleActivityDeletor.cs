/*
 * Removes a note-on-movie-role activity from a user's list once the role note it records can no
 * longer be found. The movie is loaded through the movies provider. The evaluated-item finder then
 * searches the movie's Actors for the activity's RoleNote, and only a null result leads to
 * removal.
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
    public class NoteOnMovieRoleActivityDeletor : ActivityDeletor, IUserActivityDeletor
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

            NoteOnMovieRoleData NoteOnMovieRoleActivity = activity as NoteOnMovieRoleData ;

            if ( NoteOnMovieRoleActivity == null )
            {
                throw new InvalidCastException ( "activity" ) ;
            }

            // An unknown movie id is treated as an error: the next check throws
            // MovieNotExistException and does not remove the activity.
            var movie = Container.Resolve<IMoviesProvider> ( ).GetMovieById ( NoteOnMovieRoleActivity.MovieId ) ;

            if ( movie == null )
            {
                throw new MovieNotExistException ( NoteOnMovieRoleActivity.MovieId ) ;
            }

            var roleNote = Container.Resolve<IEvaluatedItemFinder> ( )
                                    .GetResponse ( movie.Actors , NoteOnMovieRoleActivity.RoleNote ) ;

            // Example: if the finder still returns the note for this RoleNote, the activity stays
            // and the call returns false.
            if ( roleNote != null )
            {
                return false ;
            }

            user.Activities.RemoveAll ( a => a.Id == NoteOnMovieRoleActivity.Id ) ;

            return true ;
        }
        #endregion
    }
}
