/*
 * Builds a trimmed copy of a season with its id, name, position, year, status and likes. A missing
 * photo becomes the empty-poster image, comments are capped at five, and null comments become an
 * empty list.
 */
using System.Linq;
using Common.Resources;
using Common.SharedObject.ESeries;

namespace Common.Core.Activities.Reducers
{
    public class SeasonDataReducer : ISeasonDataReducer
    {
        public Season GetSeason(Season season)
        {
            // Any season field not listed here keeps its default value in the copy.
            return new Season()
            {

                Id = season.Id,
                Name = season.Name,
                Position = season.Position,
                Photo = season.Photo ?? ImagesResources.MoviePosterEmpty,
                ProductionYear = season.ProductionYear,
                Status = season.Status,
                Comments = season.Comments?.Take(5).ToList() ?? new System.Collections.Generic.List<SharedObject.LocalComment>(),
                Likes = season.Likes
            };
        }
    }
}
