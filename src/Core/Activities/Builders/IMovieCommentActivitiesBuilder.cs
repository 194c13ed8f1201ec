/*
 * Contract that returns comment activity responses for a user id and a movie id, taking start and
 * offset.
 */
using Common.Core.Activities.Models;
using Common.Core.Critics.Models;
using System.Collections.Generic;

namespace Common.Core.Activities.Builders
{
    public interface IMovieCommentActivitiesBuilder
    {
        List<ActivityResponse> GetActivities(string userid, string movieId, int start, int offset);
    }
}
