/*
 * Builds the response for a like placed on a critic of an episode. It walks down series, season,
 * episode, critic and like. The bulk loaders are used only for the series and the two users (the
 * liker and the critic's author); every other level is found by searching lists inside the loaded
 * series. Each missing level down to the critic throws, and only a missing like is logged and
 * turned into a null result. The response carries reduced series, season, episode and user data
 * plus the raw critic and like.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Core.Activities.BulkLoaders;
using Common.Core.Activities.Models;
using Common.Core.Activities.Models.Critics;
using Common.Datas.CollectionFactories.Activities;
using Common.SharedObject;
using Common.SharedObject.ESeries;
using NLog;
using Unity;


namespace Common.Core.Activities.Builders.Critics
{
    public class LikeOnCriticEpisodeResponseBuilder : ActivityResponseBuilder
    {
        public LikeOnCriticEpisodeResponseBuilder(ILogger logger, ActivityData activity, ICollection<IEnititiesBulkLoader> loaders)
            : base(logger, activity, loaders)
        {
        }

        public override ActivityResponse CreateActivityResponse()
        {
            CheckArgumentNullException();
            // Only LikeOnCriticEpisodeData is accepted; any other activity type throws
            // InvalidCastException.
            if (!(ActivityData is LikeOnCriticEpisodeData localActivity))
                throw new InvalidCastException("ActivityData");

            var seriesBulkLoader = GetSeriesLoader();
            var usersBulkLoader = GetUserLoader();

            if (!(seriesBulkLoader.GetEntityItem(localActivity.SeriesId) is Series series))
                throw new Exception($"series with {localActivity.SeriesId} does longer exist");
            // Two separate user lookups follow, for the liker and for the critic's author; each
            // must resolve to a user or the build throws.
            if (!(usersBulkLoader.GetEntityItem(localActivity.Liker) is SharedObject.Conversations.UserConversations liker))
                throw new Exception($"user with {localActivity.Liker} does longer exist");
            if (!(usersBulkLoader.GetEntityItem(localActivity.UserCritic) is SharedObject.Conversations.UserConversations user))
                throw new Exception($"user with {localActivity.UserCritic} does longer exist");
            var season = series.Seasons?.FirstOrDefault(a => a.Id == localActivity.SeasonId);
            if (season == null)
                throw new Exception($"season with {localActivity.SeasonId} id's of series {series.Id} does longer exist");
            // A null Episodes list leaves episode null and throws, just as an unknown episode id
            // does.
            var episode = season.Episodes?.FirstOrDefault(a => a.Id == localActivity.EpisodeId);
            if (episode == null)
                throw new Exception($"episode with {localActivity.EpisodeId} id's of season {season.Id} of series {series.Id} does longer exist");
            // A missing critic throws here; the null return is kept only for the like lookup
            // below.
            var critic = episode.Critics?.Find(a => a.Id == localActivity.CriticId);
            if (critic == null)
                throw new Exception($"critic with {localActivity.CriticId} doesn't exist in series {series.Id} - season {season.Id} - episode {episode.Id}");
            // The like is matched by liker id, so the first like by that user on this critic is
            // taken; a null Likes list gives null and leads to the logged null return.
            var like = critic.Likes?.FirstOrDefault(a => a.Liker == localActivity.Liker);
            if (like == null)
            {
                Logger.Error($"activity with {localActivity.Liker} but related like does longer exist");
                return null;
            }
            // Photos come straight from the episode's own list, with 3 requested from the random
            // provider, while the season and series builders gather photos through a dedicated
            // provider.
            var ret = new LikeOnCriticEpisodeResponse(ActivityResponseFactory.Create(localActivity))
            {
                Series = SeriesDataReducer.GetSeries(series),
                Critic = critic,
                Liker = UserDataReducer.GetUser(liker),
                Season = SeasonDataReducer.GetSeason(season),
                Episode = EpisodeDataReducer.GetEpisode(episode),
                Like = like,
                CriticUser = UserDataReducer.GetUser(user),
                Photos = Container.Resolve<IPhotosRandomProvider>().GetPhotos(episode.Photos, 3)
            };
            return ret;
        }
    }
}
