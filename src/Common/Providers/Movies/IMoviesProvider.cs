/*
 * Read side for Cinema records: single lookups by url or id, and lists by urls, ids, tags,
 * categories, persons, year, one tag or a date window, many of them paged by start and offset.
 */
using System;
using System.Collections.Generic;
using Common.SharedObject.Cinemas;
using MongoDB.Bson;

namespace Common.Providers.Movies
{
    public interface IMoviesProvider
    {
        Cinema GetMovieByUrl(string url);

        Cinema GetMovieById(string id);

        /// <summary>
        /// A cache-named counterpart of GetMoviesByUrls with the same argument and return types.
        /// </summary>
        List<Cinema> GetMoviesByUrlsFromCache(List<string> urls);

        List<Cinema> GetMoviesByUrls(List<string> urls);

        List<Cinema> GetMoviesByUrls(List<string> urls,int start,int offset);

        List<Cinema> GetMovies(int start, int offset);

        List<Cinema> GetMovies(DateTime minDate,DateTime maxDate,int start,int offset);

        /// <summary>
        /// Same filter set as IMoviesByFilterProvider.GetList without participants or the note
        /// argument, and with paging required.
        /// </summary>
        List<Cinema> GetMovies(List<string> categories, List<string> tags, DateTime startDate, DateTime endDate, MoviesSorterType type, int start, int offset);

        List<Cinema> GetMoviesByIds(IEnumerable<string> ids);

        List<Cinema> GetMoviesByTags(List<string> tags, int start, int offset);

        List<Cinema> GetMoviesByCategories(List<string> categories, int start, int offset);

        List<Cinema> GetMoviesWithPerson(List<string> personIds);

        /// <summary>
        /// GetMoviesProjectedThisWeek has no paging; GetMoviesProjectedThisWeekPaging adds start
        /// and offset.
        /// </summary>
        List<Cinema> GetMoviesProjectedThisWeek();

        List<Cinema> GetMoviesProjectedThisWeekPaging(int start,int offset);

        List<Cinema> GetProjectedMovies(int start, int offset);

        List<Cinema> GetMoviesByYear(int year,int start,int offset);

        List<Cinema> GetMoviesByTag(string tag,int start,int offset);
    }
}
