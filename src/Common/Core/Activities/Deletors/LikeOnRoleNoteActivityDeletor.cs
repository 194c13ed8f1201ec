/*
 * Removes a like-on-role-note activity from a user's list once the role note, or this liker's like
 * on it, is gone. Delete loads the movie and asks the evaluated-item finder to locate the note
 * named by the activity's RoleNote within the movie's Actors. It then checks that note's likes for
 * LikerId.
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
    public class LikeOnRoleNoteActivityDeletor : ActivityDeletor, IUserActivityDeletor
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

            // The activity must be a LikeOnMovieRoleNoteData; any other type under this id throws
            // instead of returning false.
            LikeOnMovieRoleNoteData LikeOnRoleNoteActivity = activity as LikeOnMovieRoleNoteData ;

            if ( LikeOnRoleNoteActivity == null )
            {
                throw new InvalidCastException ( "activity" ) ;
            }

            var movie = Container.Resolve<IMoviesProvider> ( ).GetMovieById ( LikeOnRoleNoteActivity.MovieId ) ;

            if ( movie == null )
            {
                throw new MovieNotExistException ( LikeOnRoleNoteActivity.MovieId ) ;
            }

            var roleNote = Container.Resolve<IEvaluatedItemFinder> ( )
                                    .GetResponse ( movie.Actors , LikeOnRoleNoteActivity.RoleNote ) ;

            // If the note is missing, its likes are gone too, so the activity is removed without
            // checking likes.
            if ( roleNote == null )
            {
                user.Activities.RemoveAll ( a => a.Id == LikeOnRoleNoteActivity.Id ) ;

                return true ;
            }

            if ( roleNote.Likes?.FirstOrDefault ( a => a.Liker == LikeOnRoleNoteActivity.LikerId ) != null )
            {
                return false ;
            }

            user.Activities.RemoveAll ( a => a.Id == LikeOnRoleNoteActivity.Id ) ;

            return true ;
        }
        #endregion
    }
}
