/*
 * Turns a reaction to a comment on a movie role note into a response with the movie, the role
 * note, the parent comment, the reaction, the three users involved and a photo set. It loads the
 * movie and the note's author, then finds the note among movie.Actors through a resolved
 * IEvaluatedItemFinder. It then looks up the parent comment, its author, the reaction and the
 * reacting user, in that order. Missing entities or users throw; a missing parent comment or
 * reaction is logged and returns null.
 */
using Common.Core.Activities.Reducers;
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Core.Activities.BulkLoaders;
using Common.Core.Activities.Models;
using Common.Datas.CollectionFactories.Activities;
using Common.SharedObject.Cinemas;
using Common.SharedObject.Conversations;
using Evrifen.Service.Utilities;
using NLog;
using Unity;
using UserConversations = Common.SharedObject.Conversations.UserConversations;

namespace Common.Core.Activities.Builders
{
    public class ReactionOnCommentRoleNoteResponseBuilder : ActivityResponseBuilder
    {
        #region Constructors

        public ReactionOnCommentRoleNoteResponseBuilder(ILogger logger, ActivityData activity, ICollection<IEnititiesBulkLoader> loaders)
            : base(logger, activity, loaders)
        {
        }

        #endregion

        #region Overrides

        public override ActivityResponse CreateActivityResponse()
        {
            CheckArgumentNullException();

            ReactionOnCommentRoleNoteData localActivity;
            // Only ReactionOnCommentRoleNoteData is accepted; any other type throws
            // InvalidCastException.
            if ((localActivity = ActivityData as ReactionOnCommentRoleNoteData) == null)
                throw new InvalidCastException("ActivityData");

            var loader = GetMovieLoader();
            var userLoader = GetUserLoader();

            Cinema movie;
            if ((movie = loader.GetEntityItem(localActivity.MovieId) as Cinema) == null)
                throw new Exception(string.Format("movie with {0} does longer exist", localActivity.MovieId));

            UserConversations roleNoter;
            if ((roleNoter = userLoader.GetEntityItem(localActivity.RoleNoterId) as UserConversations) == null)
                throw new Exception(string.Format("user with {0} does longer exist", localActivity.RoleNoterId));

            // Searches movie.Actors by RoleNoteId; a null result is a hard failure, reported with
            // the noter and movie ids.
            var roleNote = Container.Resolve<IEvaluatedItemFinder>().GetResponse(movie.Actors, localActivity.RoleNoteId);
            if (roleNote == null)
                throw new Exception(string.Format("user {0} has not note on movie {1}", localActivity.RoleNoterId, localActivity.MovieId));

            // The parent comment is looked up before its author, so its absence returns null
            // before the CommentatorParentId user check runs.
            var parentComment = roleNote.Comments.FirstOrDefault(a => a.Id == localActivity.CommentParentId);
            if (parentComment == null)
            {
                Logger.Error(string.Format("activity with {0} exist but related comment does longer exist", localActivity.CommentParentId));
                return null;
            }

            UserConversations parentUser;
            if ((parentUser = userLoader.GetEntityItem(localActivity.CommentatorParentId) as UserConversations) == null)
                throw new Exception(string.Format("user with {0} does longer exist", localActivity.CommentatorParentId));

            var comment = parentComment.Comments.FirstOrDefault(a => a.Id == localActivity.ReactionId);
            if (comment == null)
            {
                Logger.Error(string.Format("activity with {0} exist but related comment does longer exist", localActivity.ReactionId));
                return null;
            }

            UserConversations commentator;
            if ((commentator = userLoader.GetEntityItem(localActivity.ReactionUserId) as UserConversations) == null)
                throw new Exception(string.Format("user with {0} does longer exist", localActivity.ReactionUserId));

            // The photo provider is given the role's person id, which is null when the note has no
            // Person.
            var photos = Container.Resolve<IItemRolePhotosProvider>().GetPhotos(movie, roleNote.Person?.Id);
            // The note's own photos come first and are joined by Union with the provider's, which
            // drops items equal under default equality. A null note list falls back to the
            // provider's photos alone.
            var othersPhotos = roleNote.Photos?.Union(photos).ToList() ?? photos;

            // Movie is built with the role noter rather than the reacting user, and Notes is
            // fetched from movie.Actors for this role note's Id.
            return new ReactionOnCommentRoleNoteResponse(ActivityResponseFactory.Create(localActivity))
            {
                Commentator = commentator.GetUser(),
                Movie = MovieWithUserGlobalNoteBuilder.Create(movie, roleNoter),
                Comment = comment,
                ParentComment = parentComment,
                RoleNote = roleNote,
                Notes = Container.Resolve<IBasicEvaluatedItemsProvider>().GetRoleEvaluatedItems(movie.Actors, roleNote.Id),
                CommentatorParentUser = parentUser.GetUser(),
                RoleNoter = roleNoter.GetUser(),
                Photos = othersPhotos.ToRandom(),
            };
        }

        #endregion
    }
}
