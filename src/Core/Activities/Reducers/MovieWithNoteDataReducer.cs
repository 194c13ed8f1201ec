/*
 * Builds a reduced copy of a movie for feed entries, passing most fields through and narrowing the
 * videos to links that mention youtube in any letter case.
 */
using System;
using System.Linq;
using Common.SharedObject;
using Common.SharedObject.Cinemas;

namespace Common.Core.Activities.Reducers
{
    public class MovieWithNoteDataReducer : IMovieDataReducer
    {
        public Cinema GetMovie(Cinema movie)
        {
            var finalVideos = movie.Videos.Where(a => a.Link.ToLower().Contains("youtube")).ToList();

            // Falls back to every video when none match: one youtube link and one other link keeps
            // just the first, while two non-youtube links keep both.
            if (finalVideos.Count == 0)
                finalVideos = movie.Videos;

            return new Cinema
            {
                Id = movie.Id,
                Name = movie.Name,
                Link = movie.Link,
                Photo = movie.Photo,
                SeanceNumber = movie.SeanceNumber,
                Videos = finalVideos,
                ReleaseDate = movie.ReleaseDate,
                LocalCritics = movie.LocalCritics,
                Actors = movie.Actors,
            };
        }
    }
}
