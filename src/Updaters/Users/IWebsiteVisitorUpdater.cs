/*
 * Single Update method taking a WebsiteVisitor.
 */
using Common.Datas.CollectionFactories.Users;

namespace Common.Updaters.Users
{
    public interface IWebsiteVisitorUpdater
    {
        void Update(WebsiteVisitor visitor);
    }
}
