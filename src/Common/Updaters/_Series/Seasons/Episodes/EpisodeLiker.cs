/*
 * Likes or unlikes one episode of a series for a user. It walks series, season and episode by id,
 * throwing a plain Exception when any is missing. It then gets the matching series, season and
 * episode entries in the user's data through three providers, each given the entry returned by the
 * one before. The like is applied to both the user's episode and the series' episode. The user and
 * then the whole series are saved, and an episode-like activity is added or removed.
 */
using System;
using System.Linq;
using Common.Containers;
using Common.Exceptions;
using Common.Factories;
using Common.Updaters._Series.Seasons.Episodes;
using Common.Updaters.Movies;
using Evrifen.Service.Utilities;
using Unity;
using Common.Core.Users.Critics;

namespace Common.Updaters._Series.Seasons.Episodes
{
    public class EpisodeLiker:ItemLiker,IEpisodeLiker
    {
        public void Like(string liker, string seriesId, string seasonId, string episodeId,bool tolike)
        {
            // The liker must pass Utility.IsObjectId before any lookup runs.
            if (!Utility.IsObjectId(liker)) throw new NotSupportedException(nameof(liker));

            // series
            var series = Container.Resolve<Providers._Series.ISeriesProvider>().GetSeriesId(seriesId);

            if (series == null) throw new Exception($"movie with {seriesId} does longer exist");

            // season
            var season = series.Seasons?.FirstOrDefault(a => a.Id == seasonId);

            // A series whose Seasons is null counts as missing the season, because the lookup uses
            // the null-conditional operator.
            if (season == null)
            {
                throw new Exception($"season with {seasonId} for {seriesId} movie's does longer exist");
            }

            // episode
            var episode = season.Episodes?.FirstOrDefault(a => a.Id == episodeId);

            if (episode == null)
            {
                throw new Exception($"episode {episodeId} for season {seasonId} for movie {seriesId}  does longer exist");
            }

            // userconversation
            var user = Container.Resolve<Providers.Users.IUserProvider>().GetUserByIdentifier(liker);

            if (user == null)
            {
                throw new Exception($"user with {liker} does longer exist");
            }

            // userseries
            var userRoot = Container.Resolve<ISeriesLikedAdderProvider>(GetUserParameter(user)).GetSeries(series);

            // userseason
            var userRootSeason = Container.Resolve<ISeasonAdderProvider>().GetSeason(userRoot, season);

            // userEpisode
            var userEpisode = Container.Resolve<IEpisodeAdderProvider>().GetEpisode(userRootSeason, episode);

            // The same builder acts on both sides, so a repeated like adds nothing and an unlike
            // removes all of this liker's likes.
            var elementLikeBuilder = Container.Resolve<Common.Updaters.Notes.IElementLikeBuilder>();

            // like on user's episode 
            elementLikeBuilder.BuildLike(userEpisode, liker, tolike);

            // user updated
            Container.Resolve<Common.Updaters.Users.IUserUpdater>().UpdateUser(user);

            // series updated
            elementLikeBuilder.BuildLike(episode, liker, tolike);

            // The episode is an object inside series, so saving the series stores the episode's
            // new like list.
            Container.Resolve<ISeriesUpdater>(EntityUpdaterType.Normal.ToString()).Update(series);

            // activity
            if (tolike)
            {
                // Adding an activity takes the series, season and episode ids, while removing one
                // takes only the episode id and the liker.
                Container.Resolve<Common.Updaters.Activities.ILikeOnEpisodeActivityUpdater>(GetUserParameter(user)).Add(seriesId, seasonId, episodeId, liker);
            }
            else
            {
                Container.Resolve<Common.Updaters.Activities.ILikeOnEpisodeActivityUpdater>(GetUserParameter(user)).Remove(episodeId, liker);
            }
        }
    }
}
