/*
 * Removes a comment-on-critic activity from a user's list once the comment it points to no longer
 * exists. Delete finds the activity by id and gets the movies provider from Container. It then
 * goes from the movie to the critic to the comment, and deletes the activity only when one of
 * those links is missing. It returns true when it removed the activity and false when it left the
 * list unchanged.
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
    public class CommentOnCriticMovieActivityDeletor : ActivityDeletor, IUserActivityDeletor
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

            CommentOnCriticMovieData CommentOnCriticMovieActivity = activity as CommentOnCriticMovieData ;

            if ( CommentOnCriticMovieActivity == null )
            {
                throw new InvalidCastException ( "activity" ) ;
            }

            var movie = Container.Resolve<IMoviesProvider> ( )
                                 .GetMovieById ( CommentOnCriticMovieActivity.MovieId ) ;

            if ( movie == null )
            {
                throw new MovieNotExistException ( CommentOnCriticMovieActivity.MovieId ) ;
            }

            // If the critic is missing, its comments are gone too, so the activity is removed
            // without searching for the comment.
            var critic = movie.Critics?.Find ( a => a.Id == CommentOnCriticMovieActivity.CriticId ) ;

            if ( critic == null )
            {
                user.Activities.RemoveAll ( a => a.Id == CommentOnCriticMovieActivity.Id ) ;

                return true ;
            }

            // If Comments is null, this test yields null, so the comment counts as gone and the
            // activity is removed.
            if ( critic.Comments?.FirstOrDefault ( a => a.Id == CommentOnCriticMovieActivity.CommentId ) != null )
            {
                return false ;
            }

            user.Activities.RemoveAll ( a => a.Id == CommentOnCriticMovieActivity.Id ) ;

            return true ;
        }
        #endregion
    }
}
