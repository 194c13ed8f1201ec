/*
 * Records how a user responds to prompts, in a per-user tracking record. Each public method
 * rejects an empty user id, gets the record through GetUserTracking, changes one counter or flag,
 * and passes the whole record to the tracking updater. GetUserTracking returns the stored record
 * when the provider finds one. Otherwise it returns a new record from the factory, so the first
 * event for a user starts from a fresh record that the updater then writes.
 */
using System;
using Common.Containers;
using Common.Datas.CollectionFactories.Users;
using Common.Providers.Users;
using Evrifen.Service.Utilities;
using Unity;

namespace Common.Updaters.Users
{
    public class UserTrackingBuilder : IUserTrackingBuilder
    {
        private readonly IUserTrackingProvider _userTrackingProvider;
        private readonly IUserTrackingFactory _userTrackingFactory;
        private readonly IUserTrackingUpdater _userTrackingUpdater;

        /// <summary>
        /// All three collaborators are resolved once from the shared container and kept for the
        /// builder's lifetime.
        /// </summary>
        public UserTrackingBuilder()
        {
            IUnityContainer container = UnityContainerCommon.GetContainer();
            this._userTrackingProvider = container.Resolve<IUserTrackingProvider>();
            this._userTrackingFactory = container.Resolve<IUserTrackingFactory>();
            this._userTrackingUpdater = container.Resolve<IUserTrackingUpdater>();
        }

        public void InviteContactsAddClosingEvent(string userid)
        {
            if (userid.IsNullOrEmpty())
            {
                throw new ArgumentNullException("userid");
            }

            UserTracking user = this.GetUserTracking(userid);
            // The change is a read, increment and write on the record. For example, a stored count
            // of 2 is saved as 3.
            user.InviteContactsDialog.ClosingEventCount++;
            this._userTrackingUpdater.Update(user);
        }

        public void InviteContactAddDisplayed(string userid)
        {
            if (userid.IsNullOrEmpty())
            {
                throw new ArgumentNullException("userid");
            }

            UserTracking user = this.GetUserTracking(userid);
            // This counts displays, while the method above counts closings. Both fields sit on the
            // same dialog tracker and are saved together.
            user.InviteContactsDialog.TimesDisplayed++;
            this._userTrackingUpdater.Update(user);
        }

        public void InviteContactPutNeverToAsk(string userid)
        {
            if (userid.IsNullOrEmpty())
            {
                throw new ArgumentNullException("userid");
            }

            UserTracking user = this.GetUserTracking(userid);
            // Setting the flag again rewrites the same true value, so repeated calls leave the
            // record unchanged apart from the save.
            user.InviteContactsDialog.NeverToAsk = true;
            this._userTrackingUpdater.Update(user);
        }

        public void CatInvestPutNeverToAsk(string userid)
        {
            if (userid.IsNullOrEmpty())
            {
                throw new ArgumentNullException("userid");
            }

            UserTracking user = this.GetUserTracking(userid);
            // This flag and the one in the next method sit on the tracking record itself, not on
            // the invite-contacts dialog tracker.
            user.CatInvestNeverAsk = true;
            this._userTrackingUpdater.Update(user);
        }

        public void TagInvestPutNeverToAsk(string userid)
        {
            if (userid.IsNullOrEmpty())
            {
                throw new ArgumentNullException("userid");
            }

            UserTracking user = this.GetUserTracking(userid);
            user.TagInvestNeverAsk = true;
            this._userTrackingUpdater.Update(user);
        }

        /// <summary>
        /// A user with no stored record gets a new one from the factory. That record is not saved
        /// here; it is saved by the caller's update.
        /// </summary>
        private UserTracking GetUserTracking(string userid)
        {
            var user = this._userTrackingProvider.GetUser(userid);
            if (user == null)
            {
                user = this._userTrackingFactory.Create(userid);
            }

            return user;
        }
    }
}
