/*
 * Every member is keyed by an IP address and an auth user id; Build also takes location fields and
 * an isActive flag, and TrackAction takes a link and an iframe flag.
 */
namespace Common.Core.Users.WebSiteVisitors
{
    public interface IWebSiteVisitorHandler
    {
        void Build(string ipAddress, string continent, string country, string region, string authUserId,bool isActive);

        void ActiveSession(string ipAddress, string authUserId);

        void DesactiveSession(string ipAddress, string authUserId);

        void TrackAction(string ipAddress, string authUserId, string actionLink, bool isIFrameSource);
    }
}
