/*
 * Builds the response for a comment left on a category note that belongs to a movie. It pulls the
 * movie and two users, the commentator and the note's author, from the bulk loaders, then locates
 * the note among the movie's LocalCritics and the comment among that note's Comments. A missing
 * movie, user or note throws. A missing comment is logged and yields null, so callers must handle
 * a null response.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Containers;
using Common.Core.Activities.BulkLoaders;
using Common.Core.Activities.Models;
using Common.Core.Persons.Builders;
using Common.Datas.CollectionFactories.Activities;
using Common.Factories;
using Common.SharedObject;
using Common.SharedObject.Cinemas;
using Common.SharedObject.Conversations;
using Evrifen.Service.Utilities;
using NLog;
using Unity;

namespace Common.Core.Activities.Builders
{
    public class CommentOnCategoryNoteResponseBuilder : ActivityResponseBuilder
    {
        public CommentOnCategoryNoteResponseBuilder(ILogger logger, ActivityData activity, ICollection<IEnititiesBulkLoader> loaders) : base(logger, activity, loaders)
        {
        }

        public override ActivityResponse CreateActivityResponse()
        {
            CheckArgumentNullException();
            var localActivity = ActivityData as CommentOnCategoryNoteData;
            if (localActivity == null) throw new InvalidCastException("ActivityData");
            // Both loaders are fetched before any lookup, so a missing loader throws ahead of any
            // entity lookup.
            var movieloader = GetMovieLoader();
            var userLoader = GetUserLoader();

            var movie = movieloader.GetEntityItem(localActivity.MovieId) as Cinema;
            if (movie == null)
                throw new Exception(string.Format("movie with {0} does longer exist", localActivity.MovieId));
            var commentator = userLoader.GetEntityItem(localActivity.CommentatorId) as UserConversations;
            if (commentator == null)
                throw new Exception(string.Format("user with {0} does longer exist", localActivity.CommentatorId));
            var categoryNoter = userLoader.GetEntityItem(localActivity.CategoryNoterId) as UserConversations;
            if (categoryNoter == null)
                throw new Exception(string.Format("user with {0} does longer exist", localActivity.CategoryNoterId));

            // The finder is resolved from the shared container on each call and searches the
            // movie's LocalCritics by the note id.
            var categoryNote=Container.Resolve<IEvaluatedItemFinder>().GetResponse(movie.LocalCritics, localActivity.CategoryNoteId);
            if (categoryNote == null)
                throw new Exception(string.Format("activity with {0} exist but related categoryNote does longer exist", localActivity.CategoryNoteId));
            // Matched by Id; if several comments share that id, the first one wins.
            var comment =
               categoryNote.Comments.FirstOrDefault(a => a.Id == localActivity.CommentId);
            if (comment == null)
            {
                Logger.Error(string.Format("activity with {0} exist but related comment does longer exist", localActivity.CommentId));
                return null;
            }
            // The movie is built for the note author, not the commentator. Notes lists the movie's
            // evaluated items of the same type as this note, and Photos is the note's photo
            // collection passed through ToRandom.
            return new CommentOnCategoryNoteResponse(ActivityResponseFactory.Create(localActivity))
            {
                Commentator = UserDataReducer.GetUser(commentator),
                Movie = MovieWithUserGlobalNoteBuilder.Create(movie, categoryNoter),
                Comment=comment,
                CategoryNote=Container.Resolve<IEvaluatedFilmWithImageFactory>().Create(categoryNote),
                Notes=Container.Resolve<IBasicEvaluatedItemsProvider>().GetEvaluatedItems(movie.LocalCritics,categoryNote.Type),
                CategoryNoter=UserDataReducer.GetUser(categoryNoter),
                Photos=categoryNote.Photos.ToRandom()
            };

        }
    }
}
