namespace Common.Core.Users.WebSiteVisitors
{
    using System;
    using System.Linq;
    using Common.Containers;
    using Common.Datas.CollectionFactories.Users;
    using Common.Providers.Users;
    using Common.Updaters.Users;
    using Unity;
    using MoreLinq;
    using Evrifen.Service.Utilities;

    /// <summary>
    /// Keeps one visitor record per IP address, with its sessions and tracked actions. A session
    /// counts as open while its SessionFinished is still DateTime.MinValue. Every method saves the
    /// whole visitor through IWebsiteVisitorUpdater after changing it.
    /// </summary>
    public class WebSiteVisitorHandler : IWebSiteVisitorHandler
    {
        #region Fields

        private readonly IUnityContainer _container;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the WebSiteVisitorHandler class.
        /// </summary>
        public WebSiteVisitorHandler()
        {
            // Providers, factories and updaters are resolved from this container on each call
            // rather than held as fields.
            this._container = UnityContainerCommon.GetContainer();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Build web site visitor by ip address.
        /// </summary>
        /// <param name="ipAddress">Ip address.</param>
        /// <param name="continent">Continent.</param>
        /// <param name="country">Country.</param>
        /// <param name="region">Region.</param>
        /// <param name="authUserId">Web requested auth user id.</param>
        /// <param name="isActive">is the visitor active on the browser.</param>
        /// <exception cref="ArgumentNullException">Throwns if any parameters is null.</exception>
        public void Build(string ipAddress, string continent, string country, string region, string authUserId, bool isActive)
        {
            // Empty strings are rejected the same as null, all with ArgumentNullException.
            // authUserId is not checked and may be null.
            if (ipAddress.IsNullOrEmpty())
            {
                throw new ArgumentNullException("ipAddress");
            }

            if (continent.IsNullOrEmpty())
            {
                throw new ArgumentNullException("continent");
            }

            if (country.IsNullOrEmpty())
            {
                throw new ArgumentNullException("country");
            }

            if (region.IsNullOrEmpty())
            {
                throw new ArgumentNullException("region");
            }

            // An unknown IP address gets a new visitor from the factory. This is the only method
            // here that creates visitors; the others return without saving when the lookup finds
            // none.
            var visitor = this._container.Resolve<IWebsiteVisitorsProvider>().GetVisitor(ipAddress) ??   
                          this._container.Resolve<IWebsiteVisitorFactory>()
                              .Create(ipAddress, continent, country, region);

            // If visitor sessions are null, create it.
            if (visitor.Sessions == null)
            {
                visitor.Sessions = new System.Collections.Generic.List<WebsiteVisitorSession>();
            }

            visitor.IsActive = isActive;
            visitor.UpdatedDate = DateTime.Now;
            // IsAuthUser follows authUserId, so a call without a user id clears a previously
            // signed-in user.
            visitor.AuthUserId = authUserId;
            visitor.IsAuthUser = !authUserId.IsNullOrEmpty();

            // All returns true for an empty list, so a visitor with no sessions gets its first one
            // here. When a session is already open, no second one is added.
            if (visitor.Sessions.All(a => a.SessionFinished != DateTime.MinValue))
            {
                // Create a active new visit.
                // Start new visit.
                visitor.Sessions.Add(new WebsiteVisitorSession
                {
                    SessionStarted = DateTime.Now
                });
            }

            // Save changes.
            this._container.Resolve<IWebsiteVisitorUpdater>().Update(visitor);
        }

        /// <summary>
        /// Active the web visitor by ip address.
        /// </summary>
        /// <param name="ipAddress">Ip address.</param>
        /// <param name="authUserId">Web requested auth user id.</param>
        /// <exception cref="ArgumentNullException">Throwns if any parameters is null.</exception>
        public void ActiveSession(string ipAddress, string authUserId)
        {
            if (ipAddress.IsNullOrEmpty())
            {
                throw new ArgumentNullException("ipAddress");
            }

            var visitor = this._container.Resolve<IWebsiteVisitorsProvider>().GetVisitor(ipAddress);

            // Unknown addresses are ignored, and nothing is saved.
            if (visitor == null)
            {
                return;
            }

            visitor.IsActive = true;
            visitor.UpdatedDate = DateTime.Now;
            // IsAuthUser follows authUserId, so a call without a user id clears a previously
            // signed-in user.
            visitor.AuthUserId = authUserId;
            visitor.IsAuthUser = !authUserId.IsNullOrEmpty();

            // If visitor sessions are null, create it.
            if (visitor.Sessions == null)
            {
                visitor.Sessions = new System.Collections.Generic.List<WebsiteVisitorSession>();
            }

            // Every open session is closed before the new one starts, so exactly one session is
            // open after this call.
            visitor.Sessions.Where(a => a.SessionFinished == DateTime.MinValue)
                 .ForEach(session => session.SessionFinished = DateTime.Now);

            visitor.Sessions.Add(new WebsiteVisitorSession
            {
                SessionStarted = DateTime.Now
            });

            // Save changes.
            this._container.Resolve<IWebsiteVisitorUpdater>().Update(visitor);
        }

        /// <summary>
        /// Desactive the web visitor by ip address.
        /// </summary>
        /// <param name="ipAddress">Ip address.</param>
        /// <param name="authUserId">Web requested auth user id.</param>
        /// <exception cref="ArgumentNullException">Throwns if any parameters is null.</exception>
        public void DesactiveSession(string ipAddress, string authUserId)
        {
            if (ipAddress.IsNullOrEmpty())
            {
                throw new ArgumentNullException("ipAddress");
            }

            var visitor = this._container.Resolve<IWebsiteVisitorsProvider>().GetVisitor(ipAddress);

            if (visitor == null)
            {
                return;
            }

            // AuthUserId and IsAuthUser are left unchanged here, unlike in the other methods.
            visitor.IsActive = false;
            visitor.UpdatedDate = DateTime.Now;

            // If visitor sessions are null, create it.
            if (visitor.Sessions == null)
            {
                visitor.Sessions = new System.Collections.Generic.List<WebsiteVisitorSession>();
            }

            // Only the first open session is closed. If none is open, the visitor is still saved
            // with IsActive false.
            var openSession = visitor.Sessions.FirstOrDefault(a => a.SessionFinished == DateTime.MinValue);
            if (openSession != null)
            {
                openSession.SessionFinished = DateTime.Now;
            }

            // Save changes.
            this._container.Resolve<IWebsiteVisitorUpdater>().Update(visitor);
        }

        /// <summary>
        /// Track action for the ip address.
        /// </summary>
        /// <param name="ipAddress">Ip address.</param>
        /// <param name="authUserId">Web requested auth user id.</param>
        /// <param name="actionLink">Action link.</param>
        /// <param name="isIFrameSource">Is action made by an iframe.</param>
        /// <exception cref="ArgumentNullException">Throwns if any parameters is null.</exception>
        public void TrackAction(string ipAddress, string authUserId, string actionLink, bool isIFrameSource)
        {
            if (ipAddress.IsNullOrEmpty())
            {
                throw new ArgumentNullException("ipAddress");
            }

            if (actionLink.IsNullOrEmpty())
            {
                throw new ArgumentNullException("actionLink");
            }

            var visitor = this._container.Resolve<IWebsiteVisitorsProvider>().GetVisitor(ipAddress);

            if (visitor == null)
            {
                return;
            }

            // Tracking an action marks the visitor active and updates the user fields, but never
            // opens or closes sessions.
            visitor.IsActive = true;
            visitor.UpdatedDate = DateTime.Now;
            visitor.AuthUserId = authUserId;
            visitor.IsAuthUser = !authUserId.IsNullOrEmpty();

            if (visitor.TrackedActions == null)
            {
                visitor.TrackedActions = new System.Collections.Generic.List<WebsiteTrackedAction>();
            }

            // Time uses local DateTime.Now, the same clock as the session timestamps.
            visitor.TrackedActions.Add(new WebsiteTrackedAction
            {
                Link = actionLink,
                IsIFrameSource = isIFrameSource,
                Time = DateTime.Now
            });

            // Save changes.
            this._container.Resolve<IWebsiteVisitorUpdater>().Update(visitor);
        }

        #endregion
    }
}
