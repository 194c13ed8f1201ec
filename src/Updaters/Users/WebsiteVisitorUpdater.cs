/*
 * Saves a website visitor, adding it when it has no Id yet and updating it otherwise.
 */
using Common.Core.Users;
using Common.Datas;
using Common.Datas.CollectionFactories.Users;
using Evrifen.Service.Utilities;

namespace Common.Updaters.Users
{
    public class WebsiteVisitorUpdater : IWebsiteVisitorUpdater
    {
        public void Update(WebsiteVisitor visitor)
        {

            // visitor itself must be non-null; an empty Id marks a new record.
            if (Utility.IsNullOrEmpty(visitor.Id))
            {
                MongoContext.Instance.WebsiteVisitors.Add(visitor);
                return;
            }

            MongoContext.Instance.WebsiteVisitors.Update(visitor);
        }
    }
}
