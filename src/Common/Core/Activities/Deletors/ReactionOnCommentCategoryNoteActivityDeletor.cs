/*
 * Removes a reaction-on-comment activity for a category note, but only once the reaction or its
 * parent comment no longer exists. The lookup runs through two levels: first the category note's
 * parent comment, then the reaction nested inside it. It returns false when the activity is
 * missing or the reaction still exists, and throws on a null user, a wrong type or a missing
 * movie.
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
    public class ReactionOnCommentCategoryNoteActivityDeletor : ActivityDeletor,IUserActivityDeletor
    {
        public bool Delete(UserConversations user, string activityId)
        {
            if (user == null) throw new ArgumentNullException("user");
          
            var activity = user.Activities?.FirstOrDefault(a => a.Id == activityId);

            if (activity == null) return false;
            var ReactionOnCommentCategoryNoteActivity = activity as ReactionOnCommentCategoryData;
            if (ReactionOnCommentCategoryNoteActivity == null) throw new InvalidCastException("activity");

            var movie = Container.Resolve<IMoviesProvider>().GetMovieById(ReactionOnCommentCategoryNoteActivity.MovieId);

            if (movie == null)
                throw new MovieNotExistException(ReactionOnCommentCategoryNoteActivity.MovieId);

            // The ?. makes a missing category note produce a null comment. As a result, a deleted
            // note and a deleted parent comment both lead to removal.
            var comment = Container.Resolve<IEvaluatedItemFinder>().GetResponse(movie.LocalCritics, ReactionOnCommentCategoryNoteActivity.CategoryNoteId)?.Comments.FirstOrDefault(a => a.Id == ReactionOnCommentCategoryNoteActivity.CommentParentId);
            if (comment == null)
            {
                user.Activities.RemoveAll(a=>a.Id==ReactionOnCommentCategoryNoteActivity.Id);
                return true;
            }
            // Reactions are stored as nested Comments of the parent comment.
            var reaction =
                comment.Comments.FirstOrDefault(a => a.Id == ReactionOnCommentCategoryNoteActivity.ReactionId);

            // The reaction still exists, so the activity is kept and false is returned.
            if (reaction!=null)
                return false;
            
            user.Activities.RemoveAll(a => a.Id == ReactionOnCommentCategoryNoteActivity.Id);
            return true;
        }
    }
}
