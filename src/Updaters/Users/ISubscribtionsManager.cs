/*
 * Enum of subscription targets, Users and Movies, beside a manager whose Subscribe and Unsubscribe
 * take subscriber and subscription strings.
 */
using System;

namespace Common.Updaters.Users
{
    public enum SubscribtionsManagerType
    {
        Users,
        Movies
    }

    public interface ISubscribtionsManager
    {
        void Subscribe(String subscriber, String subscription);

        void Unsubscribe(String subscriber, String subscription);
    }
}
