/*
 * Add takes the user id and post id and returns a string.
 */
using System;

namespace Common.Updaters.Activities
{
    public interface IUserPostActivityUpdater
    {
        String Add(String userId, String userPostId);
    }
}
