/*
 * Declares UserActivitiesBuilderType, which is either user only or user community, and a contract
 * that returns a user's activity responses, taking start and offset.
 */
using Common.Core.Activities.Models;
using System.Collections.Generic;

namespace Common.Core.Activities.Builders
{
    public enum UserActivitiesBuilderType { UserOnly, UserCommunity }
    public interface IUserActivitiesBuilder
    {
        List<ActivityResponse> GetActivityDatas(string userid, int start, int offset);
    }
}
