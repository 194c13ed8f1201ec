/*
 * GetListSeries returns a page of Series for one SeriesClassificationType, given start and offset.
 */
using System.Collections.Generic;
using Common.Datas.CollectionFactories._Series;
using Common.SharedObject.ESeries;

namespace Common.Core._Series
{
    public interface ISeriesListProvider
    {
        List<Series> GetListSeries(SeriesClassificationType type, int start, int offset);
    }
}
