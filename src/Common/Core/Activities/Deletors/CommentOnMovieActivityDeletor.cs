/*
 * Removes a comment-on-movie activity from a user's list once the comment it refers to is no
 * longer on the movie. Delete finds the activity by id and loads the movie through the movies
 * provider from Container. It returns true only when it deleted the activity.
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
    public class CommentOnMovieActivityDeletor : ActivityDeletor, IUserActivityDeletor
    {
        #region Methods
        public bool Delete ( UserConversations user, string activityId )
        {
            if ( user == null )
            {
                throw new ArgumentNullException ( "user" ) ;
            }

            // The ids are compared as plain strings. If Activities is null, this gives null, so
            // the call returns false and does not throw.
            ActivityData activity = user.Activities?.FirstOrDefault ( a => a.Id == activityId ) ;

            if ( activity == null )
            {
                return false ;
            }

            CommentOnMovieData CommentOnMovieActivity = activity as CommentOnMovieData ;

            if ( CommentOnMovieActivity == null )
            {
                throw new InvalidCastException ( "activity" ) ;
            }

            var movie = Container.Resolve<IMoviesProvider> ( )
                                 .GetMovieById ( CommentOnMovieActivity.MovieId ) ;

            if ( movie == null )
            {
                throw new MovieNotExistException ( CommentOnMovieActivity.MovieId ) ;
            }

            if ( movie.Comments?.FirstOrDefault ( a => a.Id == CommentOnMovieActivity.CommentId ) != null )
            {
                return false ;
            }

            // This removes every entry with this id, so duplicates go too. Activities cannot be
            // null here, because the activity was just found in it.
            user.Activities.RemoveAll ( a => a.Id == CommentOnMovieActivity.Id ) ;

            return true ;
        }
        #endregion
    }
}
