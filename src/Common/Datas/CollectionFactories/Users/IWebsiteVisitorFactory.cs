/*
 * Create builds a WebsiteVisitor from an IP address and its continent, country and region.
 */
namespace Common.Datas.CollectionFactories.Users
{
    public interface IWebsiteVisitorFactory
    {
        WebsiteVisitor Create(string ipAddress, string continent, string country, string region);
    }
}
