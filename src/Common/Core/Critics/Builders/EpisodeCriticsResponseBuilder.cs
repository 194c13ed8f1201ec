/*
 * Finds an episode by series id, season position and episode position, and returns a page of its
 * full critics.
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
    public class EpisodeCriticsResponseBuilder : CriticResponseBuilder, IEpisodeCriticsResponseBuilder
    {
        public EpisodeCriticsResponseBuilder(ILogger logger) : base(logger)
        {
        }

        /// <summary>
        /// Seasons and episodes are matched by Position, not by id, and each missing level throws
        /// its own exception carrying the positions. The work is then handed to the full critics
        /// builder, which gets this builder's logger through its constructor parameter named
        /// logger.
        /// </summary>
        public List<FullCriticResponse> Build(string seriesId, int seasonPosition, int episodePosition, int start, int offset)
        {
            var series = Container.Resolve<ISeriesProvider>().GetSeriesId(seriesId);
            if (series == null)
                throw new SeriesNotExistException(seriesId);
            var season = series.Seasons?.FirstOrDefault(a => a.Position == seasonPosition);
            if (season == null)
                throw new SeasonNotExistException(seriesId, seasonPosition);
            var episode = season.Episodes?.FirstOrDefault(a => a.Position == episodePosition);
            if (episode == null)
                throw new EpisodeNotExistException(seriesId, seasonPosition, episodePosition);
            return Container.Resolve<IFilmFullCriticsResponseBuilder>(new ParameterOverride("logger", Logger))
                .Build(episode, start, offset);
        }
    }
}
