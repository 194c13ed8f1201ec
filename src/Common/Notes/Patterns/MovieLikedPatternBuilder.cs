/*
 * Sets a MovieLiked entry's pattern and degree, stamps UpdatedDate, and keeps one history item per
 * distinct pattern.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.SharedObject.Conversations;

namespace Common.Notes.Patterns
{
    public class MovieLikedPatternBuilder : IMovieLikedPatternBuilder
    {
        public void Update(MovieLiked movie, string pattern, int degree)
        {
            if (movie == null) throw new ArgumentNullException(nameof(movie));

            movie.Pattern = pattern;
            movie.Degree = degree;
            // This uses local time, not UTC.
            movie.UpdatedDate = DateTime.Now;

            if (movie.StatusHistoricalItems == null)
                movie.StatusHistoricalItems = new List<FilmLikedStatusHistoricalItem>();

            // A pattern seen before only gets its Date refreshed, so switching A to B and back to
            // A leaves two items, with A holding the latest time.
            var historicalItem = movie.StatusHistoricalItems.FirstOrDefault(a => a.Pattern == pattern);
            if (historicalItem == null)
            {
                movie.StatusHistoricalItems.Add(new FilmLikedStatusHistoricalItem(pattern));
            }
            else
            {
                historicalItem.Date = DateTime.Now;
            }
        }
    }
}
