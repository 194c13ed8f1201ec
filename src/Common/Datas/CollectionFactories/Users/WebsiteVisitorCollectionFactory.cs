/*
 * Holds the MongoDB-backed collection of website visitors and the document shapes stored in it. A
 * visitor has location fields, an authentication flag, its sessions and its tracked page actions.
 * WebsiteVisitorFactory builds a new visitor from IP address and location only. The flags start
 * false and the lists empty, so sessions and actions can be appended before storage.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Common.SharedObject;
using MongoDB.Driver;

namespace Common.Datas.CollectionFactories.Users
{
    public class WebsiteVisitorCollectionFactory : CollectionFactory<WebsiteVisitor>
    {
        public WebsiteVisitorCollectionFactory(MongoDatabaseBase db, string collectionName) : base(db, collectionName)
        {
        }
    }

    [DataContract]
    public class WebsiteVisitor : Data
    {
        /// <summary>
        /// Both lists start empty rather than null, so callers can add to them directly on a fresh
        /// visitor.
        /// </summary>
        public WebsiteVisitor()
        {
            Sessions = new List<WebsiteVisitorSession>();
            TrackedActions = new List<WebsiteTrackedAction>();
        }

        [DataMember]
        public string IpAddress { get; set; }
        [DataMember]
        public string Continent { get; set; }
        [DataMember]
        public string Country { get; set; }
        [DataMember]
        public string Region { get; set; }
        [DataMember]
        public bool IsAuthUser { get; set; }
        [DataMember]
        public string AuthUserId { get; set; }
        [DataMember]
        public bool IsActive { get; set; }
        [DataMember]
        public List<WebsiteTrackedAction> TrackedActions { get; set; }
        [DataMember]
        public List<WebsiteVisitorSession> Sessions { get; set; } 
    }

    [DataContract]
    public class WebsiteVisitorSession
    {
        [DataMember]
        public DateTime SessionStarted { get; set; }

        [DataMember]
        public DateTime SessionFinished { get; set; }
    }

    public class WebsiteVisitorFactory : IWebsiteVisitorFactory
    {
        /// <summary>
        /// Sets only the four location fields. IsAuthUser and IsActive stay false, AuthUserId stays
        /// null, and the lists come from the constructor.
        /// </summary>
        public WebsiteVisitor Create(string ipAddress, string continent, string country, string region)
        {
            return new WebsiteVisitor
            {
                IpAddress = ipAddress,
                Continent = continent,
                Country = country,
                Region = region
            };
        }
    }

    [DataContract]
    public class WebsiteTrackedAction
    {
        [DataMember]
        public DateTime Time { get; set; }
        [DataMember]
        public string Link { get; set; }
        [DataMember]
        public bool IsIFrameSource { get; set; }
    }
}
