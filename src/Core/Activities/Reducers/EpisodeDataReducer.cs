/*
 * Builds a trimmed copy of an episode for feed entries, keeping id, name, position and likes while
 * capping photos and comments.
 */
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Common.SharedObject.ESeries;

namespace Common.Core.Activities.Reducers
{
    [SuppressMessage("ReSharper", "InconsistentNaming")]
    public class EpisodeDataReducer : IEpisodeDataReducer
    {
        public Episode GetEpisode(Episode episode)
        {
            return new Episode
            {
                Id = episode.Id,
                Name = episode.Name,
                Position = episode.Position,
                Photos = episode.Photos?.Take(1).ToList(),
                Comments = episode.Comments?.Take(5).ToList() ?? new System.Collections.Generic.List<SharedObject.LocalComment>(),
                Likes = episode.Likes,
            };
        }
    }
}
