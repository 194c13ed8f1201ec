/*
 * Finds a season by series id and season position, and summarises its critics through Build.
 */
using System.Linq;
using Common.Core.Critics.Models;
using Common.Exceptions;
using Common.Providers._Series;
using NLog;
using Unity;

namespace Common.Core.Critics.Builders
{
    public class SeasonCriticsSummaryResponseBuilder : CriticResponseBuilder, ISeasonCriticsSummaryResponseBuilder
    {
        public SeasonCriticsSummaryResponseBuilder(ILogger logger) : base(logger)
        {
        }

        public CriticsSummaryResponse Build(string seriesId, int seasonPosition)
        {
            var series = Container.Resolve<ISeriesProvider>().GetSeriesId(seriesId);
            if (series == null)
                throw new SeriesNotExistException(seriesId);
            var season = series.Seasons?.FirstOrDefault(a => a.Position == seasonPosition);
            if (season == null)
                throw new SeasonNotExistException(seriesId, seasonPosition);
            // A season with no Critics list yields null rather than an empty summary. A missing
            // series or season has already thrown above.
            return season.Critics != null ? Build(season.Critics) : null;
        }
    }
}
