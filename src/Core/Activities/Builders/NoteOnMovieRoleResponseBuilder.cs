/*
 * Builds the feed response for an activity in which a user noted a role in a movie. It loads the
 * movie and the user, finds the role note among the movie's actors by the activity's role note id,
 * and merges the note's photos with the movie photos tagged with that role's person. A missing
 * movie, user or note each throws, so the method either returns a full response or fails.
 */
using Common.Core.Activities.BulkLoaders;
using Common.Core.Activities.Models;
using Common.Datas.CollectionFactories.Activities;
using Common.SharedObject;
using Common.SharedObject.Cinemas;
using Common.SharedObject.Conversations;
using System;
using System.Collections.Generic;
using System.Linq;
using Unity;

namespace Common.Core.Activities.Builders
{
    public class NoteOnMovieRoleResponseBuilder : ActivityResponseBuilder
    {
        #region Methods

        public NoteOnMovieRoleResponseBuilder(NLog.ILogger logger, ActivityData activity, ICollection<IEnititiesBulkLoader> loaders) : base(logger, activity, loaders)
        {
        }

        public override ActivityResponse CreateActivityResponse()
        {
            this.CheckArgumentNullException();

            var localActivity = this.ActivityData as NoteOnMovieRoleData;
            if (localActivity == null)
            {
                throw new InvalidCastException("ActivityData");
            }

            var movieLoader = this.GetMovieLoader();
            var userLoader = this.GetUserLoader();

            var movie = movieLoader.GetEntityItem(localActivity.MovieId) as Cinema;
            if (movie == null)
            {
                throw new Exception($"movie with {localActivity.MovieId} does longer exist");
            }

            var user = userLoader.GetEntityItem(localActivity.RoleNoterId) as UserConversations;

            if (user == null)
            {
                throw new Exception($"user with {localActivity.RoleNoterId} does longer exist");
            }

            // The note is searched in movie.Actors, not in the local critics that the category
            // builder uses.
            var movieRoleNote = this.Container.Resolve<IEvaluatedItemFinder>().GetResponse(movie.Actors, localActivity.RoleNote);
            if (movieRoleNote == null)
            {
                throw new Exception($"user {localActivity.RoleNoterId} has not note on movie {localActivity.MovieId}");
            }
            // No separate liked-role lookup is made here. The person id comes straight from the
            // found role note, and a note without a person passes null to the provider.
            var photos = this.Container.Resolve<IItemRolePhotosProvider>().GetPhotos(movie, movieRoleNote.Person?.Id);
            // Union keeps each photo once by photo equality. A note with null Photos falls back to
            // the provider's list alone.
            var finalPhotos = movieRoleNote.Photos?.Union(photos).ToList() ?? photos;

            var response = new NoteOnMovieRoleResponse(this.ActivityResponseFactory.Create(localActivity))
            {
                Movie = MovieWithUserGlobalNoteBuilder.Create(movie, user),
                RoleNoter = UserDataReducer.GetUser(user),
                RoleNote = movieRoleNote,
                Photos = Evrifen.Service.Utilities.Utility.ToRandom(finalPhotos),
                Notes = this.Container.Resolve<IBasicEvaluatedItemsProvider>().GetRoleEvaluatedItems(movie.Actors, movieRoleNote.Id)
            };
            return response;
        }
        #endregion
    }
    
}
