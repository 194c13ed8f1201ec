/*
 * Feed entry for a like on a person: a copied base response with Type fixed to LikeOnPerson, plus
 * the like, the person, person summaries and the liker.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Common.Core.Persons.Models;
using Common.SharedObject;
using Common.SharedObject.Conversations;
using Common.SharedObject.Persons;

namespace Common.Core.Activities.Models
{
    [DataContract]
    public class LikeOnPersonResponse : ActivityResponse
    {
        public LikeOnPersonResponse(ActivityResponse parent) : base(parent)
        {
            Type = ActivityModelType.LikeOnPerson;
            // Summaries starts empty so entries can be added without a null check.
            Summaries = new List<PersonSummary>();
        }

        [DataMember]
        public Like Like { get; set; }
        [DataMember]
        public Person Person { get; set; }
        [DataMember]
        public List<PersonSummary> Summaries { get; set; }
        [DataMember]
        public UserConversations Liker { get; set; }
    }
}
