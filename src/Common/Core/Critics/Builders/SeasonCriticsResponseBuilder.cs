/*
 * Finds a season by series id and season position, and returns a page of its critics.
 */
using System.Collections.Generic;
using System.Linq;
using Common.Core.Critics.Models;
using Common.Exceptions;
using Common.Providers._Series;
using NLog;
using Unity;
using Unity.Resolution;

namespace Common.Core.Critics.Builders
{
    public class SeasonCriticsResponseBuilder : CriticResponseBuilder, ISeasonCriticsResponseBuilder
    {
        public SeasonCriticsResponseBuilder(ILogger logger) : base(logger)
        {
        }

        /// <summary>
        /// The season is matched by Position, and a missing series or season throws. The page is
        /// built by the builder registered for IFilmCriticsResponseBuilder, which gets this
        /// builder's logger through its constructor parameter named logger.
        /// </summary>
        public List<FullCriticResponse> Build(string seriesId, int seasonPosition, int start, int offset)
        {
            var series = Container.Resolve<ISeriesProvider>().GetSeriesId(seriesId);
            if (series == null)
                throw new SeriesNotExistException(seriesId);
            var season = series.Seasons?.FirstOrDefault(a => a.Position == seasonPosition);
            if (season == null)
                throw new SeasonNotExistException(seriesId, seasonPosition);
            return Container.Resolve<IFilmCriticsResponseBuilder>(new ParameterOverride("logger", Logger))
                .Build(season, start, offset);
        }
    }
}
