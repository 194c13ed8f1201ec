/*
 * Four methods, each taking one contact string, that pair add and remove for subscribers and for
 * subscriptions.
 */
namespace Common.Updaters.Users
{
    public interface ISubscriptionHandler
    {
        void AddSubscriber(string contact);
        void RemoveSubscriber(string contact);
        void AddSubscriptions(string contact);
        void RemoveSubscriptions(string contact);
    }
}
