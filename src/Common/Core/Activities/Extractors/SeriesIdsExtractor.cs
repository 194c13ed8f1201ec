/*
 * Returns the distinct SeriesId values of the elements that implement IExtrableSeries and ignores
 * the rest.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Common.Core.Activities.Extractors
{
    public class SeriesIdsExtractor : IEntityIdsExtractor
    {
        public IEnumerable<string> GetEnityIds(IEnumerable<Datas.CollectionFactories.Activities.IExtrableElement> data)
        {
            // A null sequence throws; an empty one gives an empty list.
            if(data == null)
                throw new ArgumentNullException("data");

            // E.g. two elements with SeriesId "s1" and one movie element give just "s1".
            return data.Where(a => a as Datas.CollectionFactories.Activities.IExtrableSeries != null).Cast<Datas.CollectionFactories.Activities.IExtrableSeries>().Select(item => item.SeriesId).Distinct().ToList();
        }
    }
}
