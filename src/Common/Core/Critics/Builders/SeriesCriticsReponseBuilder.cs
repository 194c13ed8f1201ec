/*
 * Loads a series by id and throws SeriesNotExistException when it is missing. Otherwise it hands
 * the series to the full critics builder for a page of critics, passing this builder's logger as
 * the constructor parameter named logger.
 */
using System.Collections.Generic;
using Common.Core.Critics.Models;
using Common.Exceptions;
using Common.Providers._Series;
using NLog;
using Unity;
using Unity.Resolution;

namespace Common.Core.Critics.Builders
{
    public class SeriesCriticsReponseBuilder : CriticResponseBuilder, ISeriesCriticsReponseBuilder
    {
        public SeriesCriticsReponseBuilder(ILogger logger) : base(logger)
        {
        }

        public List<FullCriticResponse> Build(string seriesId, int start, int offset)
        {
            var series = Container.Resolve<ISeriesProvider>().GetSeriesId(seriesId);
            if (series == null)
                throw new SeriesNotExistException(seriesId);
            return Container.Resolve<IFilmFullCriticsResponseBuilder>(new ParameterOverride("logger", Logger))
                .Build(series, start, offset);
        }
    }
}
