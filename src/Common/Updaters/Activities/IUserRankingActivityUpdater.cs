/*
 * Add takes the user id and ranking id and returns a string.
 */
using System;

namespace Common.Updaters.Activities
{
    public interface IUserRankingActivityUpdater
    {
        String Add(String userId, String userRankingId);
    }
}
