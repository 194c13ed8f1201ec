/*
 * Turns a reaction to a comment on a movie's category note into a response carrying the movie, the
 * category note, the parent comment, the reaction and the three users involved. The steps form a
 * fixed chain: the movie by id, then the note's author, then the category note among
 * movie.LocalCritics through a resolved IEvaluatedItemFinder. After that come the parent comment
 * in the note, its author, the reaction under the parent comment, and the reacting user. Missing
 * entities or users throw, except the two comments, whose absence is logged and returns null.
 */
using Common.Core.Activities.Reducers;
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Core.Activities.BulkLoaders;
using Common.Core.Activities.Models;
using Common.Datas.CollectionFactories.Activities;
using Common.Factories;
using Common.SharedObject.Cinemas;
using Common.SharedObject.Conversations;
using Evrifen.Service.Utilities;
using NLog;
using Unity;
using UserConversations = Common.SharedObject.Conversations.UserConversations;

namespace Common.Core.Activities.Builders
{
    public class ReactionOnCommentCategoryNoteResponseBuilder : ActivityResponseBuilder
    {
        #region Constructors

        public ReactionOnCommentCategoryNoteResponseBuilder(ILogger logger, ActivityData activity, ICollection<IEnititiesBulkLoader> loaders)
            : base(logger, activity, loaders)
        {
        }

        #endregion

        #region Overrides

        public override ActivityResponse CreateActivityResponse()
        {
            CheckArgumentNullException();

            ReactionOnCommentCategoryData localActivity;
            // Only ReactionOnCommentCategoryData is accepted; any other type throws
            // InvalidCastException.
            if ((localActivity = ActivityData as ReactionOnCommentCategoryData) == null)
                throw new InvalidCastException("ActivityData");

            var loader = GetMovieLoader();
            var userLoader = GetUserLoader();

            Cinema movie;
            if ((movie = loader.GetEntityItem(localActivity.MovieId) as Cinema) == null)
                throw new Exception(string.Format("movie with {0} does longer exist", localActivity.MovieId));

            UserConversations categoryNoter;
            if ((categoryNoter = userLoader.GetEntityItem(localActivity.CategoryNoterId) as UserConversations) == null)
                throw new Exception(string.Format("user with {0} does longer exist", localActivity.CategoryNoterId));

            // Searches the movie's LocalCritics by CategoryNoteId; a null result means the note
            // was deleted and is treated as a hard failure.
            var categoryNote = Container.Resolve<IEvaluatedItemFinder>().GetResponse(movie.LocalCritics, localActivity.CategoryNoteId);
            if (categoryNote == null)
                throw new Exception(string.Format("activity with {0} exist but related categoryNote does longer exist", localActivity.CategoryNoteId));

            // The parent comment is checked before its author is loaded, so a deleted comment
            // returns null without the CommentatorParentId user check ever running.
            var parentComment = categoryNote.Comments.FirstOrDefault(a => a.Id == localActivity.CommentParentId);
            if (parentComment == null)
            {
                Logger.Error(string.Format("activity with {0} exist but related comment does longer exist", localActivity.CommentParentId));
                return null;
            }

            UserConversations parentUser;
            if ((parentUser = userLoader.GetEntityItem(localActivity.CommentatorParentId) as UserConversations) == null)
                throw new Exception(string.Format("user with {0} does longer exist", localActivity.CommentatorParentId));

            // Reactions sit under the parent comment's own Comments, so the reaction id is
            // searched only there.
            var comment = parentComment.Comments.FirstOrDefault(a => a.Id == localActivity.ReactionId);
            if (comment == null)
            {
                Logger.Error(string.Format("activity with {0} exist but related comment does longer exist", localActivity.ReactionId));
                return null;
            }

            UserConversations commentator;
            if ((commentator = userLoader.GetEntityItem(localActivity.ReactionUserId) as UserConversations) == null)
                throw new Exception(string.Format("user with {0} does longer exist", localActivity.ReactionUserId));


            // Movie is built with the category note's author rather than the reacting user, and
            // Notes is fetched from the movie's LocalCritics using this note's Type.
            return new ReactionOnCommentCategoryNoteResponse(ActivityResponseFactory.Create(localActivity))
            {
                Movie = MovieWithUserGlobalNoteBuilder.Create(movie, categoryNoter),
                Comment = comment,
                ParentComment = parentComment,
                CategoryNoter = categoryNoter.GetUser(),
                Commentator = commentator.GetUser(),
                CategoryNote = Container.Resolve<IEvaluatedFilmWithImageFactory>().Create(categoryNote),
                Notes = Container.Resolve<IBasicEvaluatedItemsProvider>().GetEvaluatedItems(movie.LocalCritics, categoryNote.Type),
                CommentatorParentUser = parentUser.GetUser(),
                Photos = categoryNote.Photos.ToRandom()
            };
        }

        #endregion
    }
}
