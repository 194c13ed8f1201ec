/*
 * Turns a comment-on-movie-role-note activity into a response holding the movie, the role note,
 * its commenter, the note's author and photos. The movie and both users come from the loaders held
 * by the base class. The role note is found among the movie's actors through a resolved
 * IEvaluatedItemFinder, and the comment is found inside that note. A missing movie, user or note
 * throws, but a missing comment is logged and returns null.
 */
using Common.Core.Activities.Reducers;
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Core.Activities.BulkLoaders;
using Common.Core.Activities.Models;
using Common.Datas.CollectionFactories.Activities;
using Common.SharedObject.Conversations;
using NLog;
using UserConversations = Common.SharedObject.Conversations.UserConversations;
using Unity;
using Evrifen.Service.Utilities;

namespace Common.Core.Activities.Builders
{
    public class CommentOnRoleNoteResponseBuilder : ActivityResponseBuilder
    {
        #region Constructors

        public CommentOnRoleNoteResponseBuilder(ILogger logger, ActivityData activity, ICollection<IEnititiesBulkLoader> loaders)
            : base(logger, activity, loaders)
        {
        }

        #endregion

        #region Overrides

        public override ActivityResponse CreateActivityResponse()
        {
            CheckArgumentNullException();

            CommentOnMovieRoleNoteData localActivity;
            // Only CommentOnMovieRoleNoteData is accepted; any other activity type throws
            // InvalidCastException.
            if ((localActivity = ActivityData as CommentOnMovieRoleNoteData) == null)
                throw new InvalidCastException("ActivityData");

            var loader = GetMovieLoader();
            var userLoader = GetUserLoader();

            Common.SharedObject.Cinemas.Cinema movie;
            if ((movie = loader.GetEntityItem(localActivity.MovieId) as Common.SharedObject.Cinemas.Cinema) == null)
                throw new Exception(string.Format("movie with {0} does longer exist", localActivity.MovieId));

            UserConversations user;
            if ((user = userLoader.GetEntityItem(localActivity.CommentatorId) as UserConversations) == null)
                throw new Exception(string.Format("user with {0} does longer exist", localActivity.CommentatorId));

            // The note's author is loaded separately from the commentator because the movie
            // summary below is built with the author, not the commentator.
            UserConversations noter;
            if ((noter = userLoader.GetEntityItem(localActivity.RoleNoterId) as UserConversations) == null)
                throw new Exception(string.Format("user with {0} does longer exist", localActivity.RoleNoterId));

            // Searches movie.Actors for the note identified by localActivity.RoleNote; a null
            // result means the note is gone and throws.
            var roleNote = Container.Resolve<IEvaluatedItemFinder>().GetResponse(movie.Actors, localActivity.RoleNote);
            if (roleNote == null)
                throw new Exception(string.Format("user {0} has not note on movie {1}", localActivity.RoleNoterId, localActivity.MovieId));

            var comment = roleNote.Comments.FirstOrDefault(a => a.Id == localActivity.CommentId);
            if (comment != null)
            {
                var photos = Container.Resolve<IItemRolePhotosProvider>().GetPhotos(movie, roleNote.Person?.Id);
                // Union drops provider photos that equal, by their default equality, a photo
                // already in the note's own list. If the note has no photo list, the provider's
                // photos are used alone. For example, note photos {A, B} and provider photos {B,
                // C} give {A, B, C}.
                var othersPhotos = roleNote.Photos?.Union(photos).ToList() ?? photos;

                return new CommentOnRoleNoteResponse(ActivityResponseFactory.Create(localActivity))
                {
                    Commentator = user.GetUser(),
                    Movie = MovieWithUserGlobalNoteBuilder.Create(movie, noter),
                    RoleNoter = noter.GetUser(),
                    Comment = comment,
                    RoleNote = roleNote,
                    Photos = othersPhotos.ToRandom(),
                    Notes = Container.Resolve<IBasicEvaluatedItemsProvider>().GetRoleEvaluatedItems(movie.Actors, roleNote.Id)
                };
            }
            Logger.Error(string.Format("activity with {0} exist but related comment does longer exist", localActivity.CommentId));
            return null;
        }

        #endregion
    }
}
