/*
 * Holds the public view of a user that UserSubscriptionsHandler maps from provider users and
 * returns as subscription and subscriber lists.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Common.Core.Users.UserProfiles.Models
{
    /// <summary>
    /// Represents UserProfile.
    /// </summary>
    [DataContract]
    public class UserProfile
    {
        #region Constructors
        
        public UserProfile()
        {
            // Tags starts as an empty list rather than null.
            Tags = new List<string>();
        }
        
        #endregion
        
        [DataMember]
        public string Id { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string Photo { get; set; }

        [DataMember]
        public int PublicationsCount { get; set; }

        [DataMember]
        public int SubscriptionsCount { get; set; }

        [DataMember]
        public int SubscribersCount { get; set; }

        [DataMember]
        public List<string> Tags { get; set; }


        /// <summary>
        /// True when this profile's Id is in the authorized user's subscriptions. It stays false
        /// when no authorized user id is given or that user is not found.
        /// </summary>
        [DataMember]
        public bool IsSubscription { get; set; }


        /// <summary>
        /// True when this profile's Id is in the authorized user's subscribers. It falls back to
        /// false in the same cases as IsSubscription.
        /// </summary>
        [DataMember]
        public bool IsSubscriber { get; set; }

    }
}
