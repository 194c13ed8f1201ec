/*
 * Series lookups by link, id, id sequence, person ids, year or tag, plus an unfiltered page;
 * GetSeriesIdByLink returns only the id string.
 */
using System;
using System.Collections.Generic;
using Common.SharedObject.ESeries;

namespace Common.Providers._Series
{
    public interface ISeriesProvider
    {
        /// <summary>
        /// Takes a string sequence named ids and returns pairs of strings whose items carry no
        /// names.
        /// </summary>
        List<Tuple<string,string>> GetSeriesLinkIdsByLinks(IEnumerable<string> ids);

        string GetSeriesIdByLink(string link);

        Series GetSeriesByUrl(string link);

        Series GetSeriesId(string id);

        List<Series> GetSeriesListByIds(IEnumerable<string> ids);

        List<Series> GetSeriesWithPersons(List<string> personIds);

        List<Series> GetSeriesByYear(int year, int start, int offset);

        List<Series> GetSeriesByTag(string tag, int start, int offset);

        List<Series> GetSeries(int start, int offset);
    }
}
