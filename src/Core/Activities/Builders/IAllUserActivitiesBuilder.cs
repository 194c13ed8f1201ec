/*
 * Contract that returns a list of activity responses for a start and an offset; unlike the
 * user-scoped builders, it takes no user id.
 */
using Common.Core.Activities.Models;
using Common.Core.Critics.Models;
using Common.Datas.CollectionFactories.Activities;
using System.Collections.Generic;

namespace Common.Core.Activities.Builders
{
    public interface IAllUserActivitiesBuilder
    {
        List<ActivityResponse> GetActivityResponses(int start, int offset);
    }
}
