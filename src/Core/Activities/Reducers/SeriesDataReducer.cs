/*
 * Builds a trimmed copy of a series with its id, name, link, year, status and likes. A missing
 * photo becomes the empty-poster image, comments are capped at five, and null comments become an
 * empty list.
 */
using System.Linq;
using Common.Resources;
using Common.SharedObject.ESeries;

namespace Common.Core.Activities.Reducers
{
    public class SeriesDataReducer : ISeriesDataReducer
    {
        public Series GetSeries(Series series)
        {
            // Any series field not listed here keeps its default value in the copy.
            return new Series()
            {
                Id = series.Id,
                Name = series.Name,
                Link = series.Link,
                Photo = series.Photo ?? ImagesResources.MoviePosterEmpty,
                ProductionYear = series.ProductionYear,
                Status = series.Status,
                Comments = series.Comments?.Take(5).ToList() ?? new System.Collections.Generic.List<SharedObject.LocalComment>(),
                Likes = series.Likes
            };
        }
    }
}
