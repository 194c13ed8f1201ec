/*
 * Removes a comment-on-role-note activity from a user's list only when its comment has disappeared
 * from the movie's actor notes. It returns false when the activity is absent or the comment still
 * exists. It throws on a null user, an activity of the wrong type or a missing movie.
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
	public class CommentOnRoleNoteActivityDeletor : ActivityDeletor, IUserActivityDeletor
	{
		public bool Delete(UserConversations user, string activityId)
		{
			if (user == null) throw new ArgumentNullException("user");

			var activity = user.Activities?.FirstOrDefault(a => a.Id == activityId);

			if (activity == null) return false;
			var CommentOnRoleNoteActivity = activity as CommentOnMovieRoleNoteData;
			if (CommentOnRoleNoteActivity == null) throw new InvalidCastException("activity");

			var movie = Container.Resolve<IMoviesProvider>().GetMovieById(CommentOnRoleNoteActivity.MovieId);
			if (movie == null)
				throw new MovieNotExistException(CommentOnRoleNoteActivity.MovieId);
			// Role notes are looked up among the movie's actors; a null result means the note is
			// gone, so the activity is removed.
			var existedItemResponse = Container.Resolve<IEvaluatedItemFinder>().GetResponse(movie.Actors, CommentOnRoleNoteActivity.RoleNote);
			if (existedItemResponse == null)
			{
				user.Activities.RemoveAll(a => a.Id == CommentOnRoleNoteActivity.Id);
				return true;

			}
			var comment = existedItemResponse.Comments?.FirstOrDefault(a => a.Id == CommentOnRoleNoteActivity.CommentId);
			// The comment is still present, so the activity stays in the list.
			if (comment != null)
				return false;

			user.Activities.RemoveAll(a => a.Id == CommentOnRoleNoteActivity.Id);
			return true;
		}
	}
}
