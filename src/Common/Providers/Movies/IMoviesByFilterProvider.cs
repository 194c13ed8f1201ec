/*
 * One call filters Cinema lists by categories, tags, date range, participants, a NoteArgumentEnity
 * and a MoviesSorterType.
 */
using System;
using System.Collections.Generic;
using Common.SharedObject;
using Common.SharedObject.Cinemas;

namespace Common.Providers.Movies
{
    public interface IMoviesByFilterProvider
    {
        /// <summary>
        /// start and offset default to 0 and -1, so callers may omit paging.
        /// </summary>
        List<Cinema> GetList(List<string> categories, List<string> tags, DateTime startDate, DateTime endDate, List<string> participants, NoteArgumentEnity noteEntity, MoviesSorterType type, int start = 0, int offset = -1);
    }
}
