/*
 * Records a user's note on one season of a series, both under the user's liked series and season
 * and on the season itself. After checking the ids it loads the series and the matching season,
 * then the user. It finds or creates the SeriesLiked and then the SeasonLiked beneath it, and the
 * user critics builder adds or edits the entry. It saves the user, builds the season-side critic
 * with the same id and saves the whole series. Last, it logs an activity and refreshes a season
 * global-note file in the background.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Common.Core.Files.Recorders;
using Common.Exceptions;
using Common.SharedObject.Conversations;
using Common.Updaters.Activities.Critics;
using Evrifen.Service.Utilities;
using NLog;
using Unity;
using ISeriesLikedFactory = Common.Factories.ISeriesLikedFactory;

namespace Common.Core.Critics
{
    public class SeasonNoteCriticHandler : NoteCriticHandler, ISeasonNoteCriticHandler
    {
        private readonly Providers._Series.ISeriesProvider _seriesProvider;
        private readonly Updaters._Series.ISeriesUpdater _seriesUpdater;
        private readonly Factories.ISeriesLikedFactory _seriesLikedFactory;
        private readonly Factories.ISeasonLikedFactory _seasonLikedFactory;

        public SeasonNoteCriticHandler(ILogger logger) : base(logger)
        {
            _seriesProvider = Container.Resolve<Providers._Series.ISeriesProvider>();
            _seriesUpdater = Container.Resolve<Updaters._Series.ISeriesUpdater>(Updaters._Series.EntityUpdaterType.Normal.ToString());
            _seriesLikedFactory = Container.Resolve<Factories.ISeriesLikedFactory>();
            _seasonLikedFactory = Container.Resolve<Factories.ISeasonLikedFactory>();
        }

        /// <summary>
        /// seasonId is not checked for emptiness; a value that matches no season ends in the
        /// generic exception below.
        /// </summary>
        public SharedObject.EvaluatedItem CriticFilm(string noter, string filmId, string seasonId, Guid? criticId, double value, string comment)
        {
            if (noter.IsNullOrEmpty())
                throw new ArgumentNullException(nameof(noter));

            if (filmId.IsNullOrEmpty())
                throw new ArgumentNullException(nameof(filmId));

            // Unlike in the movie handler, the noter format is checked before any lookup.
            if (!noter.IsObjectId())
                throw new NotSupportedException(nameof(noter));

            var series = _seriesProvider.GetSeriesId(filmId);
            if (series == null)
                throw new SeriesNotExistException(filmId);

            // A series with no Seasons list is rejected before the season search runs.
            if (series.Seasons == null)
                throw new ArgumentNullException("Seasons");

            var season = series.Seasons.FirstOrDefault(a => a.Id == seasonId);
            if (season == null)
                throw new Exception($"season with {seasonId} doesn't exist");

            var user = UserProvider.GetUserByIdentifier(noter);
            if (user == null)
                throw new UserNotExistException(noter);

            if (user.Series == null)
                user.Series = new SeriesLikedEntities();

            // Entries are matched by series id. The first note on any season of a series also
            // creates the series entry.
            var seriesLiked = user.Series.Elements.FirstOrDefault(a => a.Series.Id == filmId);
            if (seriesLiked == null)
            {
                seriesLiked = _seriesLikedFactory.Create(series);

                user.Series.Elements.Add(seriesLiked);
            }

            // An existing liked series may have no season list, so one is created before the
            // search.
            if (seriesLiked.SeasonLikeds == null)
                seriesLiked.SeasonLikeds = new System.Collections.Generic.List<SeasonLiked>();

            // Seasons are compared by id, so this path keeps at most one SeasonLiked per season
            // for a user.
            var seasonLiked = seriesLiked.SeasonLikeds.FirstOrDefault(a => a.Season.Id == season.Id);
            if (seasonLiked == null)
            {
                seasonLiked = _seasonLikedFactory.Create(season);

                seriesLiked.SeasonLikeds.Add(seasonLiked);
            }

            // The critic is attached to the SeasonLiked, not the series entry; a null criticId
            // always creates a new one.
            var concreteElement = UserCriticsBuilder.Build(seasonLiked, noter, criticId, value, comment);

            UserUpdater.UpdateUser(user);
            // The season is an element of series.Seasons, so any change made to it here is stored
            // by the series update that follows.
            var critic = CriticsBuilder.Build(season, noter, concreteElement.Id.Value, value, comment);

            _seriesUpdater.Update(series);

            // The activity updater is resolved with this user as its user constructor argument and
            // records the series and season ids.
            var updater = Container.Resolve<ICriticOnSeasonActivityUpdater>(GetUserParameter(user));
            updater.Add(concreteElement.Id.Value, filmId, season.Id, noter);

            // The upload runs detached on a pool thread, log line included, and exceptions there
            // do not reach the caller.
            Task.Run(async () =>
            {
                await Task.Yield();
                Logger.Info("update global note seo file");
                Container.Resolve<IUserSeasonGlobalNoteFileHandler>(GetLoggerParam()).Upload(noter, filmId, seasonId);
            });

            return critic;
        }
    }
}
