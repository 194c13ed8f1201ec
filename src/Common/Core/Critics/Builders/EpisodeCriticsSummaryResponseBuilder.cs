/*
 * Builds the critics summary of one episode, located by series id and by the positions of its
 * season and episode, not by their ids. The series comes from the series provider. A specific
 * not-exist exception is thrown at the first missing level. The compressed critics list is then
 * handed to the base builder.
 */
using System.Linq;
using Common.Core.Critics.Models;
using Common.Exceptions;
using Common.Providers._Series;
using NLog;
using Unity;

namespace Common.Core.Critics.Builders
{
    public class EpisodeCriticsSummaryResponseBuilder : CriticResponseBuilder, IEpisodeCriticsSummaryResponseBuilder
    {
        public EpisodeCriticsSummaryResponseBuilder(ILogger logger) : base(logger)
        {
        }

        public CriticsSummaryResponse Build(string seriesId, int seasonPosition, int episodePosition)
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
            var critics = Container.Resolve<IUserEvaluatedItemsCompressor>().GetList(episode);
            // A null Critics list on the episode yields null, while an empty list still goes
            // through Build.
            return episode.Critics != null ? Build(critics) : null;
        }
    }
}
