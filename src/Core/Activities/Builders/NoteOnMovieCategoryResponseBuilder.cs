/*
 * Builds the feed response for an activity in which a user noted a category of a movie. It loads
 * the movie and the noting user through the base class's loaders, finds the category note among
 * the movie's local critics, and throws if any of the three is missing. The response carries the
 * movie with the user's global note, the category note with images, the notes related to that
 * category type and the note's photos passed through ToRandom.
 */
using Common.Core.Activities.BulkLoaders;
using Common.Core.Activities.Models;
using Common.Datas.CollectionFactories.Activities;
using Common.Factories;
using Common.SharedObject;
using Common.SharedObject.Cinemas;
using Common.SharedObject.Conversations;
using System;
using System.Collections.Generic;
using Unity;

namespace Common.Core.Activities.Builders
{
    public class NoteOnMovieCategoryResponseBuilder : ActivityResponseBuilder
    {
        #region Methods

        public NoteOnMovieCategoryResponseBuilder(NLog.ILogger logger, ActivityData activity, ICollection<IEnititiesBulkLoader> loaders) : base(logger, activity, loaders)
        {
        }

        public override ActivityResponse CreateActivityResponse()
        {
            this.CheckArgumentNullException();

            var localActivity = this.ActivityData as NoteOnMovieCategoryData;
            if (localActivity == null)
            {
                throw new InvalidCastException("ActivityData");
            }

            var movieLoader = this.GetMovieLoader();
            var userLoader = this.GetUserLoader();

            // The as-cast makes a loaded entity of another type fail with the same not-found
            // exception as a missing id.
            var movie = movieLoader.GetEntityItem(localActivity.MovieId) as Cinema;
            if (movie == null)
            {
                throw new Exception($"movie with {localActivity.MovieId} does longer exist");
            }

            var user = userLoader.GetEntityItem(localActivity.CategoryNoterId) as UserConversations;

            if (user == null)
            {
                throw new Exception($"user with {localActivity.CategoryNoterId} does longer exist");
            }
            // No season or episode walk is needed here. The note is looked up directly in the
            // movie's local critics by the activity's note id.
            var categoryNote = this.Container.Resolve<IEvaluatedItemFinder>().GetResponse(movie.LocalCritics, localActivity.CategoryNoteId);
            if (categoryNote == null)
            {
                throw new Exception($"activity with {localActivity.CategoryNoteId} exist but related categoryNote does longer exist");
            }

            // Notes is derived from the movie's local critics and the found note's Type, so the
            // null check above must come first.
            var response = new NoteOnMovieCategoryResponse(this.ActivityResponseFactory.Create(localActivity))
            {
                Movie = MovieWithUserGlobalNoteBuilder.Create(movie, user),
                CategoryNote = this.Container.Resolve<IEvaluatedFilmWithImageFactory>().Create(categoryNote),
                Notes = this.Container.Resolve<IBasicEvaluatedItemsProvider>().GetEvaluatedItems(movie.LocalCritics, categoryNote.Type),
                CategoryNoter = UserDataReducer.GetUser(user),
                Photos = Evrifen.Service.Utilities.Utility.ToRandom(categoryNote.Photos)
            };
            return response;
        }
        #endregion
    }
    
}
