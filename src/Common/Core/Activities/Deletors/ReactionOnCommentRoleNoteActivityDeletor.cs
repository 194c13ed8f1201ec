/*
 * Removes a reaction-on-role-note-comment activity when the reaction or its parent comment no
 * longer exists under the movie's actor notes. It returns false when the activity is missing or
 * the reaction is still present, and throws on a null user, a wrong activity type or a missing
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
	public class ReactionOnCommentRoleNoteActivityDeletor : ActivityDeletor, IUserActivityDeletor
	{
		public bool Delete(UserConversations user, string activityId)
		{
			if (user == null) throw new ArgumentNullException("user");

			var activity = user.Activities?.FirstOrDefault(a => a.Id == activityId);

			if (activity == null) return false;
			var ReactionOnCommentRoleNoteActivity = activity as ReactionOnCommentRoleNoteData;
			if (ReactionOnCommentRoleNoteActivity == null) throw new InvalidCastException("activity");

			var movie = Container.Resolve<IMoviesProvider>().GetMovieById(ReactionOnCommentRoleNoteActivity.MovieId);
			if (movie == null)
				throw new MovieNotExistException(ReactionOnCommentRoleNoteActivity.MovieId);

			// The ?. turns a missing role note into a null comment, so a removed note leads to
			// removal just as a removed parent comment does.
			var comment =
				 Container.Resolve<IEvaluatedItemFinder>().GetResponse(movie.Actors, ReactionOnCommentRoleNoteActivity.RoleNoteId)?.Comments
					 .FirstOrDefault(a => a.Id == ReactionOnCommentRoleNoteActivity.CommentParentId);
			if (comment == null)
			{
				user.Activities.RemoveAll(a => a.Id == ReactionOnCommentRoleNoteActivity.Id);
				return true;
			}
			// Reactions are held as nested Comments of the parent comment.
			var reaction =
				comment.Comments.FirstOrDefault(a => a.Id == ReactionOnCommentRoleNoteActivity.ReactionId);

			// The reaction still exists, so the activity stays in the user's list.
			if (reaction != null)
				return false;

			user.Activities.RemoveAll(a => a.Id == ReactionOnCommentRoleNoteActivity.Id);
			return true;
		}
	}
}
