/*
 * Filters the in-memory cinema cache by category, tag, release-date range, spectator note and
 * participant name, then sorts, pages and fills in a missing main photo. Entries are ordered by
 * release date, newest first, before the filters run. The sorter builder's LINQ sorts are stable,
 * so that order stays as the tie-breaker, and it is the whole order for MoviesSorterType.None. A
 * null list turns its filter off, and an offset of -1 means no page limit.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Repository;
using Common.SharedObject;
using Common.SharedObject.Cinemas;
using Common.SharedObject.PersonBases;
using Evrifen.Service.Utilities;
using MoreLinq;
using MongoDB.Driver;

namespace Common.Providers.Movies
{
    public class MoviesByFilterProvider : IMoviesByFilterProvider
    {
        private readonly IMoviesSorterBuilder _moviesSorterBuilder;

        public MoviesByFilterProvider()
        {
            _moviesSorterBuilder = new MoviesSorterBuilder();
        }

        public List<Cinema> GetList(List<string> categories, List<string> tags, DateTime startDate, DateTime endDate,
            List<string> participants, NoteArgumentEnity noteEntity, MoviesSorterType type, int start = 0, int offset = -1)
        {
            if (categories == null)
            {
                categories = new List<string>();
            }

            if (participants == null)
            {
                participants = new List<string>();
            }

            if (tags == null)
            {
                tags = new List<string>();
            }

            // Using the cache's count as the page size lets Take return every match after the
            // skip.
            if (offset == -1)
            {
                offset = CinemaEntitiesCache.Instance.Count;
            }


            // Category names are compared in lowercase on both sides, so the requested values are
            // normalized once here instead of once per movie.
            categories = categories.Select(a => a.ToLower().Trim()).ToList();
            tags = tags.Select(a => a.ToLower()).ToList();
            // Two MinValue dates turn the date filter off; otherwise both bounds are inclusive.
            // With ValueRange the note must lie strictly between Note and its next whole number:
            // Note 3.5 keeps 3.6 but not 3.5 or 4.0. Participant names match the trimmed full
            // names of actors, directors, producers or writers, ignoring case.
            var cinemas = CinemaEntitiesCache.Instance.OrderByDescending(a => a.ReleaseDate)
                .Where(
                    a =>
                        (!categories.Any() || a.Categories.Any(b => categories.Any(c => b.Name.ToLower() == c))) &&
                        (!tags.Any() || a.Tags != null && a.Tags.Any(b => tags.Any(c => b.ToLower() == c))) &&
                        ((startDate == DateTime.MinValue && endDate == DateTime.MinValue) ||
                         (a.ReleaseDate >= startDate && a.ReleaseDate <= endDate)) &&
                        (noteEntity == null || ((noteEntity.Operator == NoteOperatorEnum.ValueRange && a.SpectatorNote > noteEntity.Note &&
                            a.SpectatorNote < Math.Truncate((noteEntity.Note + 1))) ||
                        (noteEntity.Operator == NoteOperatorEnum.GreatThan && a.SpectatorNote > noteEntity.Note) ||
                        (noteEntity.Operator == NoteOperatorEnum.LessThan && a.SpectatorNote < noteEntity.Note))) &&
                        (!participants.Any() || participants.Any(
                            b => a.Actors.Any(c => string.Equals(c.FullName.Trim(), b, StringComparison.CurrentCultureIgnoreCase)) ||
                                 a.Directors.Any(c => string.Equals(c.FullName.Trim(), b, StringComparison.CurrentCultureIgnoreCase)) ||
                                 a.Producers.Any(c => string.Equals(c.FullName.Trim(), b, StringComparison.CurrentCultureIgnoreCase)) ||
                                 a.Writers.Any(c => c.FullName.Trim().ToLower() == b.ToLower()))));

            // Skip and Take run after the sort, so start counts positions in the sorted result:
            // start 20 with offset 10 returns matches 21 to 30.
            cinemas = _moviesSorterBuilder.GetList(cinemas, type).Skip(start).Take(offset).ToList();

            cinemas.ForEach(cinema =>
            {
                // A movie with no main photo takes the image of the first entry in Photos, when
                // there is one.
                if (Utility.IsNullOrEmpty(cinema.Photo) && cinema.Photos.Any())
                {
                    cinema.Photo = cinema.Photos[0].Image;
                }
            });

            return cinemas.ToList();
        }
    }
}
