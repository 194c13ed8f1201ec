/*
 * Removes a like-on-category-note activity from a user's list once the note, or the like it
 * targets, is gone. Delete loads the movie through the movies provider. It asks the evaluated-item
 * finder to locate CategoryNoteId within the movie's LocalCritics. Then it checks the note's likes
 * for the activity's LikerId.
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
    public class LikeOnCategoryNoteActivityDeletor : ActivityDeletor, IUserActivityDeletor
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

            LikeOnCategoryNoteData LikeOnCategoryNoteActivity = activity as LikeOnCategoryNoteData ;

            if ( LikeOnCategoryNoteActivity == null )
            {
                throw new InvalidCastException ( "activity" ) ;
            }

            var movie = Container.Resolve<IMoviesProvider> ( ).GetMovieById ( LikeOnCategoryNoteActivity.MovieId ) ;

            if ( movie == null )
            {
                throw new MovieNotExistException ( LikeOnCategoryNoteActivity.MovieId ) ;
            }

            // Both services are resolved from Container on each call. The finder is given the
            // movie's LocalCritics as the collection to search.
            var categoryNote = Container.Resolve<IEvaluatedItemFinder> ( )
                                        .GetResponse ( movie.LocalCritics , LikeOnCategoryNoteActivity.CategoryNoteId ) ;

            // If the note is missing, its likes are gone too, so the activity is removed without
            // checking likes.
            if ( categoryNote == null )
            {
                user.Activities.RemoveAll ( a => a.Id == LikeOnCategoryNoteActivity.Id ) ;

                return true ;
            }

            // This matches on the liker, not on a like id: any like from this LikerId keeps the
            // activity, and a null Likes list counts as no likes.
            if ( categoryNote.Likes?.FirstOrDefault ( a => a.Liker == LikeOnCategoryNoteActivity.LikerId ) != null )
            {
                return false ;
            }

            user.Activities.RemoveAll ( a => a.Id == LikeOnCategoryNoteActivity.Id ) ;

            return true ;
        }
        #endregion
    }
}
