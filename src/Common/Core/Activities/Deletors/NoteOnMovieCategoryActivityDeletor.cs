/*
 * Removes a note-on-movie-category activity from a user's list once the category note it records
 * can no longer be found. Delete loads the movie through the movies provider. It then asks the
 * evaluated-item finder to look up CategoryNoteId within the movie's LocalCritics. Both services
 * are resolved from Container.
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
    public class NoteOnMovieCategoryActivityDeletor : ActivityDeletor, IUserActivityDeletor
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

            NoteOnMovieCategoryData NoteOnMovieCategoryActivity = activity as NoteOnMovieCategoryData ;

            if ( NoteOnMovieCategoryActivity == null )
            {
                throw new InvalidCastException ( "activity" ) ;
            }

            var movie = Container.Resolve<IMoviesProvider> ( )
                                 .GetMovieById ( NoteOnMovieCategoryActivity.MovieId ) ;

            if ( movie == null )
            {
                throw new MovieNotExistException ( NoteOnMovieCategoryActivity.MovieId ) ;
            }

            var categoryNote = Container.Resolve<IEvaluatedItemFinder> ( )
                                        .GetResponse ( movie.LocalCritics , NoteOnMovieCategoryActivity.CategoryNoteId ) ;

            // The note is still found, so the activity still matches existing data; it is kept and
            // false is returned.
            if ( categoryNote != null )
            {
                return false ;
            }

            // This deletes every activity with this id, duplicates included, and the call then
            // reports true.
            user.Activities.RemoveAll ( a => a.Id == NoteOnMovieCategoryActivity.Id ) ;

            return true ;
        }
        #endregion
    }
}
