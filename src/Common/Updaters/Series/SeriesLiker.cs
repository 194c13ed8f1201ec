/*
 * Applies or withdraws a user's like on a series. Like and Dislike both call Action with a flag.
 * Action changes the like on the user's copy of the series and on the series itself, saves each,
 * and then adds or removes a like activity entry.
 */
using System;
using Common.Exceptions;
using Common.Factories;
using Common.Providers._Series;
using Common.Providers.Users;
using Common.SharedObject;
using Common.SharedObject.Conversations;
using Common.Updaters.Activities;
using Common.Updaters.Notes;
using Common.Updaters.Users;
using Evrifen.Service.Utilities;
using Unity;

namespace Common.Updaters._Series
{
    public class SeriesLiker : Movies.ItemLiker, Likers.IEntityLiker
    {
        public void Like(string identifier,string entityId)
        {
            Action(identifier,entityId,true);
        }

        public void Dislike(string identifier,string entityId)
        {
            Action(identifier, entityId, false);

        }

        /// <summary>
        /// Checks run in this order: identifier format, then series existence, then user existence.
        /// Any failure throws before anything is saved.
        /// </summary>
        private void Action(string identifier, string entityId, bool tolike)
        {
            if (!Utility.IsObjectId(identifier))
            {
                throw new NotSupportedException("identifier");
            }

            var series = Container.Resolve<ISeriesProvider>().GetSeriesId(entityId);
            if (series == null)
            {
                throw new Exception($"movie with {entityId} does longer exist");
            }

            var user = Container.Resolve<IUserProvider>().GetUserByIdentifier(identifier);
            if (user == null)
            {
                throw new Exception($"user with {identifier} does longer exist");
            }

            var seriesLiked = Container.Resolve<ISeriesLikedAdderProvider>(GetUserParameter(user)).GetSeries(series);

            var likeBuilder = Container.Resolve<IElementLikeBuilder>();
            // The user's copy is changed and saved first, then the series, each with the same
            // flag.
            likeBuilder.BuildLike(seriesLiked,identifier,tolike);
            Container.Resolve<IUserUpdater>().UpdateUser(user);
            
            likeBuilder.BuildLike(series,identifier,tolike);
            Container.Resolve<ISeriesUpdater>(EntityUpdaterType.Normal.ToString()).Update(series);

            // The flag also chooses the activity call: Add when liking, Remove otherwise, both
            // keyed by entityId and identifier.
            if (tolike)
            {
                Container.Resolve<ILikeOnEntityActivityUpdater>(LikeOnEnityActivityType.Series.ToString(), GetUserParameter(user))
                    .Add(entityId,identifier);
                return;
            }
            
            Container.Resolve<ILikeOnEntityActivityUpdater>(LikeOnEnityActivityType.Series.ToString(), GetUserParameter(user))
                .Remove(entityId,identifier);
        }
    }
}
