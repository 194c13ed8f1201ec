/*
 * Records a user's note on a whole series, both on the user's SeriesLiked entry and on the series
 * itself. It loads the series and the user, finds or creates the liked entry, and lets the user
 * critics builder add or edit the critic. It then saves the user, builds the series-side critic
 * with the same id and saves the series. The global-note upload starts before the activity is
 * logged.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Common.Core.Files.Recorders;
using Common.Exceptions;
using Common.Updaters.Activities.Critics;
using Evrifen.Service.Utilities;
using NLog;
using Unity;

namespace Common.Core.Critics
{
    public class SeriesNoteCriticHandler : NoteCriticHandler, INoteCriticFilmHandler
    {
        private readonly Providers._Series.ISeriesProvider _seriesProvider;
        private readonly Updaters._Series.ISeriesUpdater _seriesUpdater;
        private readonly Factories.ISeriesLikedFactory _seriesLikedFactory;

        /// <summary>
        /// Takes the concrete NLog Logger type, whereas the movie and season handlers take ILogger.
        /// </summary>
        public SeriesNoteCriticHandler(Logger logger) : base(logger)
        {
            _seriesProvider = Container.Resolve<Providers._Series.ISeriesProvider>();
            _seriesUpdater = Container.Resolve<Updaters._Series.ISeriesUpdater>(Updaters._Series.EntityUpdaterType.Normal.ToString());
            _seriesLikedFactory = Container.Resolve<Factories.ISeriesLikedFactory>();
        }

        public SharedObject.EvaluatedItem CriticFilm(string noter, string filmId, Guid? elementId, double value, string comment)
        {
            if (noter.IsNullOrEmpty())
                throw new ArgumentNullException("noter");

            if (filmId.IsNullOrEmpty())
                throw new ArgumentNullException("filmId");

            // No IsObjectId check is made on noter here, so any non-empty identifier goes on to
            // the user lookup.
            var series = _seriesProvider.GetSeriesId(filmId);
            if (series == null)
                throw new SeriesNotExistException(filmId);

            var user = UserProvider.GetUserByIdentifier(noter);
            if (user == null)
                throw new UserNotExistException(noter);

            if (user.Series == null)
                user.Series = new SharedObject.Conversations.SeriesLikedEntities();

            // Entries are matched by series id, and the first note on this series creates the
            // entry. Season-level notes are stored under this same SeriesLiked in the user's
            // Series list.
            var seriesLiked = user.Series.Elements.FirstOrDefault(a => a.Series.Id == filmId);
            if (seriesLiked == null)
            {
                seriesLiked = _seriesLikedFactory.Create(series);

                user.Series.Elements.Add(seriesLiked);
            }

            // The critic goes into the SeriesLiked's own Critics list, separate from the critics
            // of any season beneath it.
            var concreteElement = UserCriticsBuilder.Build(seriesLiked, noter, elementId, value, comment);

            UserUpdater.UpdateUser(user);
            var critic = CriticsBuilder.Build(series, noter, concreteElement.Id.Value, value, comment);

            _seriesUpdater.Update(series);

            // The upload starts before the activity is recorded, so it can run during or after the
            // activity update, and a failure in Add does not stop it.
            Task.Run(async () =>
            {
                await Task.Yield();
                Container.Resolve<IUserSeriesGlobalNoteFileHandler>(GetLoggerParam()).Upload(noter, filmId);
            });

            // Tagged CriticOnSeries, so series notes share the film activity updater that movies
            // use with CriticOnMovie.
            var updater = Container.Resolve<ICriticOnFilmActivityUpdater>(GetUserParameter(user));
            updater.Add(concreteElement.Id.Value, filmId, noter, ICriticOnEnityType.CriticOnSeries);

            return critic;
        }
    }
}
