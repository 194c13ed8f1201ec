/*
 * Reads website visitor records from MongoDB, either by IP address or as pages of the most
 * recently updated visitors.
 */
using System.Collections.Generic;
using System.Linq;
using Common.Datas;
using Common.Datas.CollectionFactories.Users;
using MongoDB.Driver.Linq;

namespace Common.Providers.Users
{
    public class WebsiteVisitorsProvider : IWebsiteVisitorsProvider
    {
        public WebsiteVisitor GetVisitor(string ip)
        {
            return
                MongoContext.Instance.WebsiteVisitors.GetCollectionQuery().FirstOrDefault(a => a.IpAddress == ip);
        }

        public List<WebsiteVisitor> GetVisitors(int start, int offset)
        {
            // Sorted with the newest UpdatedDate first; start is a skip count and offset the page
            // size, so start 20 with offset 10 returns the 21st to 30th visitors.
            return
                MongoContext.Instance.WebsiteVisitors.GetCollectionQuery()
                    .OrderByDescending(a => a.UpdatedDate)
                    .Skip(start)
                    .Take(offset)
                    .ToList();
        }
    }
}
