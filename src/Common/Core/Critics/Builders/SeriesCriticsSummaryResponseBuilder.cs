/*
 * Builds the critics summary of a whole series fetched by id. An unknown id throws
 * SeriesNotExistException.
 */
using Common.Core.Critics.Models;
using Common.Exceptions;
using Common.Providers._Series;
using NLog;
using Unity;

namespace Common.Core.Critics.Builders
{
    public class SeriesCriticsSummaryResponseBuilder : CriticResponseBuilder, ISeriesCriticsSummaryResponseBuilder
    {
        public SeriesCriticsSummaryResponseBuilder(ILogger logger) : base(logger)
        {
        }

        public CriticsSummaryResponse Build(string seriesId)
        {
            var series = Container.Resolve<ISeriesProvider>().GetSeriesId(seriesId);
            if (series == null)
                throw new SeriesNotExistException(seriesId);
            var critics = Container.Resolve<IUserEvaluatedItemsCompressor>().GetList(series);
            // Null Critics yields null; an empty list still goes through Build.
            return series.Critics != null ? Build(critics) : null;
        }
    }
}
