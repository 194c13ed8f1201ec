/*
 * GetVisitor looks up one WebsiteVisitor by IP, and GetVisitors returns a page by start and
 * offset.
 */
using System.Collections.Generic;
using Common.Datas.CollectionFactories.Users;

namespace Common.Providers.Users
{
    public interface IWebsiteVisitorsProvider
    {
        WebsiteVisitor GetVisitor(string ip);

        List<WebsiteVisitor> GetVisitors(int start, int offset);
    }
}
