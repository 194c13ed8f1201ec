/*
 * Builds the response for a like placed on another user's category note about a movie. The movie
 * and both users come from the bulk loaders. The category note is then found among the movie's
 * local critics, and the like among the note's likes. A missing movie, user or note throws, while
 * a missing like is logged and yields null. The response is filled one property at a time, adding
 * an image-bearing form of the note and the movie's other notes of the same category type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Core.Activities.BulkLoaders;
using Common.Core.Activities.Models;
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
    public class LikeOnCategoryNoteResponseBuilder: ActivityResponseBuilder
    {
        public LikeOnCategoryNoteResponseBuilder(ILogger logger, ActivityData activity, ICollection<IEnititiesBulkLoader> loaders) : base(logger, activity, loaders)
        {
        }

        public override ActivityResponse CreateActivityResponse()
        {
            CheckArgumentNullException();
            var localActivity = ActivityData as LikeOnCategoryNoteData;
            if (localActivity == null)
            {
                throw new InvalidCastException("ActivityData");
            }
            var movieLoader = GetMovieLoader();
            var userLoader = GetUserLoader();
            // Movies come from the loader as Cinema; null or any other type is treated as a
            // deleted movie.
            var movie = movieLoader.GetEntityItem(localActivity.MovieId) as Cinema;
            if (movie == null)
            {
                throw new Exception($"movie with {localActivity.MovieId} does longer exist");
            }
            var liker = userLoader.GetEntityItem(localActivity.LikerId) as UserConversations;
            if (liker == null)
            {
                throw new Exception($"user with {localActivity.LikerId} does longer exist");
            }
            var categoryNoter = userLoader.GetEntityItem(localActivity.CategoryNoterId) as UserConversations;
            if (categoryNoter == null)
            {
                throw new Exception($"user with {localActivity.CategoryNoterId} does longer exist");
            }
            // The note is looked up by its id only within this movie's LocalCritics.
            var categoryNote = Container
                .Resolve<IEvaluatedItemFinder>()
                .GetResponse(movie.LocalCritics, localActivity.CategoryNoteId);
            if (categoryNote == null)
            {
                throw new Exception($"activity with {localActivity.CategoryNoteId} exist but related categoryNote does longer exist");
            }

            // The like is matched by liker id, so the first like on the note from this liker is
            // used.
            var like = categoryNote.Likes.FirstOrDefault(a => a.Liker == localActivity.LikerId);
            if (like == null)
            {
                Logger.Error($"activity with {localActivity.LikeId} exist but related comment does longer exist");
                return null;
            }
            // The response is created first, and its properties are set one statement each in the
            // block below.
            var response = new LikeOnCategoryNoteResponse(ActivityResponseFactory.Create(localActivity));
            {
                response.Liker = UserDataReducer.GetUser(liker);
                // The movie is built with the category noter, so the global note it carries
                // relates to the note author rather than the liker.
                response.Movie = MovieWithUserGlobalNoteBuilder.Create(movie, categoryNoter);
                response.Like = like;
                response.CategoryNote = Container
                    .Resolve<IEvaluatedFilmWithImageFactory>()
                    .Create(categoryNote);
                // Notes holds the movie's local critics of the same Type as this note.
                response.Notes = Container
                    .Resolve<IBasicEvaluatedItemsProvider>()
                    .GetEvaluatedItems(movie.LocalCritics, categoryNote.Type);
                response.CategoryNoter = UserDataReducer.GetUser(categoryNoter);
                // Photos come from the category note itself, passed through ToRandom.
                response.Photos = categoryNote.Photos.ToRandom();
            };
            return response;
        }
    }
}
