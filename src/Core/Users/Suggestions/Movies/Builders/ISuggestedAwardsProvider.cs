/*
 * Declares converting film awards into awards that carry an image.
 */
using System.Collections.Generic;
using Common.SharedObject.Award;

namespace Common.Core.Users.Suggestions.Movies.Builders
{
    public interface ISuggestedAwardsProvider
    {
        List<AwardForFilmWithImage> GetAwards(IEnumerable<AwardForFilm> awards);
    }
}
