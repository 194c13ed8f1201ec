/*
 * Records a user's critic of one episode in two places and then refreshes a shared SEO page.
 * CriticFilm resolves the series, season and episode, then walks or builds the user's nested
 * liked-series, liked-season and liked-episode records, writes the user critic there and saves the
 * user. The new critic's id is reused for the critic stored on the episode itself, before the
 * series is saved and an activity entry is added. The global episode note file upload starts on a
 * background task, so it does not delay the returned critic.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Unity;
using Common.Containers;
using Common.Core.Files.Recorders;
using Common.Exceptions;
using Common.Factories;
using Common.Providers._Series;
using Common.SharedObject;
using Common.SharedObject.ESeries;
using Common.Updaters;
using Common.Updaters._Series;
using Common.Updaters.Activities.Critics;
using Evrifen.Service.Utilities;
using NLog;

namespace Common.Core.Critics
{
    public class EpisodeCriticHandler : NoteCriticHandler, IEpisodeCriticHandler
    {
        private readonly ISeriesProvider _seriesProvider;
        private readonly ISeriesUpdater _seriesUpdater;
        private readonly ISeriesLikedFactory _seriesLikedFactory;
        private readonly ISeasonLikedFactory _seasonLikedFactory;
        private readonly IEpisodeLikedFactory _episodeLikedFactory;

        public EpisodeCriticHandler(ILogger logger)
            : base(logger)
        {
            // Dependencies come from the inherited container at construction; the series updater
            // is the registration named after EntityUpdaterType.Normal.
            _seriesProvider = Container.Resolve<ISeriesProvider>();
            _seriesUpdater = Container.Resolve<ISeriesUpdater>(EntityUpdaterType.Normal.ToString());
            _seriesLikedFactory = Container.Resolve<ISeriesLikedFactory>();
            _seasonLikedFactory = Container.Resolve<ISeasonLikedFactory>();
            _episodeLikedFactory = Container.Resolve<IEpisodeLikedFactory>();
        }

        public SharedObject.EvaluatedItem CriticFilm
            (string noter,
            string filmId,
            string seasonId,
            string episodeId,
            Guid? criticId,
            double value,
            string comment)
        {
            // Noter must be a non-empty object id and filmId non-empty; seasonId and episodeId are
            // not checked here, so an empty one falls through to the lookups below.
            if (noter.IsNullOrEmpty()) throw new ArgumentNullException("noter");
            if (filmId.IsNullOrEmpty()) throw new ArgumentNullException("filmId");
            if (!noter.IsObjectId()) throw new NotSupportedException("noter");

            var series = _seriesProvider.GetSeriesId(filmId);

            if (series == null)
            {
                throw new SeriesNotExistException(filmId);
            }
            if (series.Seasons == null)
            {
                throw new ArgumentNullException("Seasons");
            }

            var season = series.Seasons.FirstOrDefault(a => a.Id == seasonId);

            if (season == null)
            {
                throw new Exception($"season with {seasonId} doesn't exist");
            }

            var episode = season.Episodes.FirstOrDefault(a => a.Id == episodeId);
            if (episode == null)
            {
                throw new Exception($"season with {episodeId} doesn't exist");
            }

            var user = UserProvider.GetUserByIdentifier(noter);
            if (user == null)
            {
                throw new UserNotExistException(noter);
            }

            // Each missing level of the user's liked tree (series entry, season list, episode
            // list) is created on demand, so the first critic on an episode builds the whole chain
            // and later critics reuse it.
            if (user.Series == null)
            {
                user.Series = new SharedObject.Conversations.SeriesLikedEntities();
            }
            // Liked series are matched by filmId, while liked seasons and episodes below are
            // matched by the ids of the loaded season and episode.
            var seriesLiked = user.Series.Elements.FirstOrDefault(a => a.Series.Id == filmId);

            if (seriesLiked == null)
            {
                seriesLiked = _seriesLikedFactory.Create(series);

                user.Series.Elements.Add(seriesLiked);
            }

            if (seriesLiked.SeasonLikeds == null)
            {
                seriesLiked.SeasonLikeds = new System.Collections.Generic.List<SharedObject.Conversations.SeasonLiked>();
            }

            var seasonLiked = seriesLiked.SeasonLikeds.FirstOrDefault(a => a.Season.Id == season.Id);

            if (seasonLiked == null)
            {
                seasonLiked = _seasonLikedFactory.Create(season);

                seriesLiked.SeasonLikeds.Add(seasonLiked);
            }

            if (seasonLiked.EpisodeLikeds == null)
            {
                seasonLiked.EpisodeLikeds = new System.Collections.Generic.List<SharedObject.Conversations.EpisodeLiked>();
            }

            var episodeLiked = seasonLiked.EpisodeLikeds.FirstOrDefault(a => a.Episode.Id == episode.Id);

            if (episodeLiked == null)
            {
                episodeLiked = _episodeLikedFactory.Create(episode);

                seasonLiked.EpisodeLikeds.Add(episodeLiked);
            }

            // The user-side critic is built and the user saved first, because its Id becomes the
            // element id of the episode-side critic; both entries then share one Guid.
            var episodeLikedCritics =
                UserCriticsBuilder.Build(episodeLiked, noter, criticId, value, comment);

            UserUpdater.UpdateUser(user);

            var episodeCritic =
                CriticsBuilder.Build(episode, noter, episodeLikedCritics.Id.Value, value, comment);

            // The series is saved only after the episode critic is attached, so the stored episode
            // carries the new note.
            _seriesUpdater.Update(series);

            // The activity updater is resolved with a parameter built from the user and records
            // the critic id with the series, season, episode and noter ids.
            Container
                .Resolve<ICriticOnEpisodeActivityUpdater>(
                    GetUserParameter(user))
                .Add(
                    episodeLikedCritics.Id.Value,
                    filmId,
                    season.Id,
                    episode.Id,
                    noter);

            // The SEO file refresh runs on a thread-pool task that is not awaited: CriticFilm
            // returns before the upload ends, and an exception thrown there stays on that task
            // instead of reaching the caller.
            Task.Run(async () =>
            {
                await Task.Yield();

                Logger.Info("update global note seo file");
                Container
                    .Resolve<IUserEpisodeGlobalNoteFileHandler>(
                        GetLoggerParam())
                    .Upload(noter, filmId,seasonId,episodeId);
            });



            // The returned value is the episode-side critic, not the one stored on the user.
            return episodeCritic;
        }                       
    }
}
