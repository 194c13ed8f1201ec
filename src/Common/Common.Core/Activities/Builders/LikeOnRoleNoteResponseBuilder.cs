/*
 * Builds the response for a like on a user's note about a role in a movie, which needs the movie,
 * two users and the note itself. After loading the movie, the liker and the note's author, an
 * IEvaluatedItemFinder locates the note among the movie's actors, and the like is searched in that
 * note's likes. When found, the note's photos and those from an IItemRolePhotosProvider are merged
 * and shuffled, and the other notes on the same role are attached. Every missing entity throws;
 * only a missing like is logged and returns null.
 */
using Common.Core.Activities.Reducers;
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Core.Activities.BulkLoaders;
using Common.Core.Activities.Models;
using Common.Datas.CollectionFactories.Activities;
using Common.SharedObject.Conversations;
using Evrifen.Service.Utilities;
using Unity;
using NLog;

namespace Common.Core.Activities.Builders
{
    public class LikeOnRoleNoteResponseBuilder : ActivityResponseBuilder
    {
        public LikeOnRoleNoteResponseBuilder(ILogger logger, ActivityData activity, ICollection<IEnititiesBulkLoader> loaders) : base(logger, activity, loaders)
        {
        }

        #region public method

        public override ActivityResponse CreateActivityResponse()
        {
            CheckArgumentNullException();

            var localActivity = ActivityData as LikeOnMovieRoleNoteData;

            if (localActivity == null)
            {
                throw new InvalidCastException("ActivityData");
            }

            var cinemaLoader = GetMovieLoader();
            var userLoader = GetUserLoader();
            var cinema = cinemaLoader.GetEntityItem(localActivity.MovieId) as SharedObject.Cinemas.Cinema;

            if (cinema == null)
            {
                throw new Exception(string.Format("movie with {0} does longer exist", localActivity.MovieId));
            }
            var liker = userLoader.GetEntityItem(localActivity.LikerId) as UserConversations;

            if (liker == null)
            {
                throw new Exception(string.Format("user with {0} does longer exist", localActivity.LikerId));
            }

            // The note's author is a second user, fetched with the same loader as the liker; the
            // response needs both.
            var roleNoter = userLoader.GetEntityItem(localActivity.RoleNoterId) as UserConversations;

            if (roleNoter == null)
            {
                throw new Exception(string.Format("user with {0} does longer exist", localActivity.RoleNoterId));
            }

            // A note the finder cannot match within cinema.Actors counts as a broken activity and
            // throws, unlike a missing like.
            var roleResponse = Container.Resolve<IEvaluatedItemFinder>().GetResponse(cinema.Actors, localActivity.RoleNote);

            if (roleResponse == null)
            {
                throw new Exception(string.Format("user {0} has not note on movie {1}", localActivity.RoleNoterId, localActivity.MovieId));
            }

            var like = roleResponse.Likes.FirstOrDefault(a => a.Liker == localActivity.LikerId);

            if (like != null)
            {
                // The note may have no Person, in which case a null person id is passed to the
                // photos provider.
                var localPhotos = Container.Resolve<IItemRolePhotosProvider>().GetPhotos(cinema, roleResponse.Person?.Id);
                // Union drops duplicates, so note photos [a, b] and provider photos [b, c] give
                // [a, b, c]; with no note photo list, the provider's list is used as is.
                var summaryPhotos = roleResponse.Photos?.Union(localPhotos).ToList() ?? localPhotos;

                return new LikeOnRoleNoteResponse(ActivityResponseFactory.Create(localActivity))
                {
                    Liker = liker.GetUser(),
                    Movie = MovieWithUserGlobalNoteBuilder.Create(cinema, roleNoter),
                    RoleNoter = roleNoter.GetUser(),
                    Like = like,
                    RoleNote = roleResponse,
                    Photos = summaryPhotos.ToRandom(),
                    Notes = Container.Resolve<IBasicEvaluatedItemsProvider>().GetRoleEvaluatedItems(cinema.Actors, roleResponse.Id),
                };
            }

            Logger.Error(string.Format("activity with {0} exist but related like does longer exist", localActivity.LikeId));

            return null;
        }

        #endregion
    }
}
