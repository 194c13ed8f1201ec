/*
 * Defines the per-user tracking document that UserTrackingCollectionFactory stores, plus the
 * nested counters for the invite-contacts prompt. DataMember marks which properties the data
 * contract serializer includes.
 */
using System.Runtime.Serialization;
using Common.SharedObject;
using Common.SharedObject.Conversations;
using System;

namespace Common.Datas.CollectionFactories.Users
{
    [DataContract]
    public class UserTracking : Data
    {
        [DataMember]
        public AskingInviteContactsTracking InviteContactsDialog { get; set; }

        /// <summary>
        /// UpdateTracking sets this to local time on every save.
        /// </summary>
        [DataMember]
        public DateTime LastActivity { get; set; }

        [DataMember]
        public bool CatInvestNeverAsk { get; set; }

        [DataMember]
        public bool TagInvestNeverAsk { get; set; }
    }

    [DataContract]
    public class AskingInviteContactsTracking
    {
        [DataMember]
        public int ClosingEventCount { get; set; }
        [DataMember]
        public bool NeverToAsk { get; set; }
        [DataMember]
        public int TimesDisplayed { get; set; }
    }
}
