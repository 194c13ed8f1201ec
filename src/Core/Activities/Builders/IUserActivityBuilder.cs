/*
 * Contract that returns one ActivityResponse for a user id and an activity id.
 */
using Common.Core.Activities.Models;

namespace Common.Core.Activities.Builders
{
    public interface IUserActivityBuilder
    {
        ActivityResponse GetActivityResponse(string userid, string activityId);
    }
}
