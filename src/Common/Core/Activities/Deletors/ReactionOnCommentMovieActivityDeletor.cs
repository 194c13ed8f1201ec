/*
 * Removes a reaction-on-movie-comment activity once its reaction, or the movie comment it belongs
 * to, has disappeared. Unlike the note-based variants, the parent comment is taken directly from
 * the movie's own Comments. It returns false if the activity is absent or the reaction survives,
 * and throws on a null user, a wrong type or a missing movie.
 */
using System;
using System.Linq;
using Common.Containers;
using Common.Datas.CollectionFactories.Activities;
using Common.Exceptions;
using Common.Providers.Movies;
using Common.SharedObject.Conversations;
using Unity;

namespace Common.Core.Activities.Deletors
{
    public class ReactionOnCommentMovieActivityDeletor : ActivityDeletor,IUserActivityDeletor
    {
        public bool Delete(UserConversations user, string activityId)
        {
            if (user == null) throw new ArgumentNullException("user");
          
            var activity = user.Activities?.FirstOrDefault(a => a.Id == activityId);

            if (activity == null) return false;
            var ReactionOnCommentMovieActivity = activity as ReactionOnCommentMovieData;
            if (ReactionOnCommentMovieActivity == null) throw new InvalidCastException("activity");

            var movie = Container.Resolve<IMoviesProvider>().GetMovieById(ReactionOnCommentMovieActivity.MovieId);

            if (movie == null)
                throw new MovieNotExistException(ReactionOnCommentMovieActivity.MovieId);

            // When the parent comment is gone, its reactions are gone too, so the activity is
            // removed at once.
            var comment = movie.Comments.FirstOrDefault(a => a.Id == ReactionOnCommentMovieActivity.CommentParentId);
            if (comment == null)
            {
                user.Activities.RemoveAll(a=>a.Id==ReactionOnCommentMovieActivity.Id);
                return true;
            }
            // The reaction is searched among the parent comment's nested Comments.
            var reaction =
                comment.Comments.FirstOrDefault(a => a.Id == ReactionOnCommentMovieActivity.ReactionId);

            // A surviving reaction keeps the activity, and false signals that nothing changed.
            if (reaction!=null)
                return false;
            
            user.Activities.RemoveAll(a => a.Id == ReactionOnCommentMovieActivity.Id);
            return true;
        }
    }
}
