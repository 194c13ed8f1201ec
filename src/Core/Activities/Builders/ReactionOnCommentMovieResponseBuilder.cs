/*
 * Turns a reaction to a movie comment into a response with the movie, the parent comment, the
 * reaction and both of their authors. The movie comes from the movie loader and the parent comment
 * from movie.Comments. The reaction comes from that comment's own Comments, and then both users
 * come from the user loader. A missing movie or user throws, while a missing parent comment or
 * reaction is logged and yields null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Core.Activities.BulkLoaders;
using Common.Core.Activities.Models;
using Common.Core.Activities.Reducers;
using Common.Datas.CollectionFactories.Activities;
using Common.SharedObject.Cinemas;
using Common.SharedObject.Conversations;
using NLog;
using UserConversations = Common.SharedObject.Conversations.UserConversations;
using LocalComment = Common.SharedObject.LocalComment;

namespace Common.Core.Activities.Builders
{
    public class ReactionOnCommentMovieResponseBuilder : ActivityResponseBuilder
    {
        #region Constructors

        public ReactionOnCommentMovieResponseBuilder(ILogger logger, ActivityData activity, ICollection<IEnititiesBulkLoader> loaders)
            : base(logger, activity, loaders)
        {
        }

        #endregion

        #region Overrides

        public override ActivityResponse CreateActivityResponse()
        {
            CheckArgumentNullException();

            ReactionOnCommentMovieData localActivity;
            // Only ReactionOnCommentMovieData is accepted; any other type throws
            // InvalidCastException.
            if ((localActivity = ActivityData as ReactionOnCommentMovieData) == null)
                throw new InvalidCastException("ActivityData");

            var loader = GetMovieLoader();
            var userLoader = GetUserLoader();

            Cinema movie;
            if ((movie = loader.GetEntityItem(localActivity.MovieId) as Cinema) == null)
                throw new Exception(string.Format("movie with {0} does longer exist", localActivity.MovieId));

            LocalComment comment;
            // Both comment lookups run before any user lookup, so a deleted comment ends the call
            // with null even when the users would also be missing.
            if ((comment = movie.Comments.FirstOrDefault(a => a.Id == localActivity.CommentParentId)) == null)
            {
                Logger.Error(string.Format("activity with {0} exist but related comment does longer exist", localActivity.CommentParentId));
                return null;
            }

            LocalComment reaction;
            // The reaction is searched only among replies to the parent comment, not across the
            // whole movie.
            if ((reaction = comment.Comments.FirstOrDefault(a => a.Id == localActivity.ReactionId)) == null)
            {
                Logger.Error(string.Format("activity with {0} exist but related comment does longer exist", localActivity.ReactionId));
                return null;
            }
                
            UserConversations parentUser;
            if ((parentUser = userLoader.GetEntityItem(localActivity.CommentatorParentId) as UserConversations) == null)
                throw new Exception(string.Format("user with {0} does longer exist", localActivity.CommentatorParentId));

            UserConversations reactionUser;
            if ((reactionUser = userLoader.GetEntityItem(localActivity.ReactionUserId) as UserConversations) == null)
                throw new Exception(string.Format("user with {0} does longer exist", localActivity.ReactionUserId));

            // Comment holds the reaction and ParentComment the comment it answers. Commentator is
            // the reacting user and CommentatorParentUser the author of the parent comment.
            return new ReactionOnCommentMovieResponse(ActivityResponseFactory.Create(localActivity))
            {
                Movie = movie.GetMovie(),
                Comment = reaction,
                ParentComment = comment,
                CommentatorParentUser = parentUser.GetUser(),
                Commentator = reactionUser.GetUser()
            };
        }

        #endregion
    }
}
