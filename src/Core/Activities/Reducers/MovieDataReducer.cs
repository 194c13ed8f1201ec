/*
 * Builds a trimmed copy of a movie for activity display. It prefers videos whose link contains
 * "youtube" in any letter case, and falls back to all videos when none match. A missing photo is
 * replaced by the empty-poster image. Only actors and directors with a photo are kept, and at most
 * five comments.
 */
using System.Linq;
using Common.Resources;
using Common.SharedObject.Cinemas;
using Evrifen.Service.Utilities;

namespace Common.Core.Activities.Reducers
{
    public class MovieDataReducer : IMovieDataReducer
    {
        public Cinema GetMovie(Cinema movie)
        {
            // Videos, every video's Link, Actors and Directors must be non-null, while Comments
            // may be null.
            var videos = movie.Videos.Where(a => a.Link.ToLower().Contains("youtube")).ToList();
            if (videos.Count == 0)
            {
                // The fallback reuses the source list itself, not a copy.
                videos = movie.Videos;
            }

            // Fields not set here stay at their defaults. Comments keep the first five, for
            // example 5 of 8, and a null list becomes an empty one.
            return new Cinema()
            {
                Id = movie.Id,
                Name = movie.Name,
                Link = movie.Link,
                Photo = movie.Photo ?? ImagesResources.MoviePosterEmpty,
                SeanceNumber = movie.SeanceNumber,
                Videos = videos,
                ReleaseDate = movie.ReleaseDate,
                Actors = movie.Actors.Where(a => !Utility.IsNullOrEmpty(a.Photo)).ToList(),
                Directors = movie.Directors.Where(a => !Utility.IsNullOrEmpty(a.Photo)).ToList(),

                Comments = movie.Comments?.Take(5).ToList() ?? new System.Collections.Generic.List<SharedObject.LocalComment>(),


                Likes = movie.Likes
            };
        }
    }
}
