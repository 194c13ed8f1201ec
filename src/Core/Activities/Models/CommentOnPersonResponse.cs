/*
 * Feed entry for a comment on a person: a copied base response with Type fixed to CommentOnPerson,
 * plus the comment, the person, person summaries and the commenting user.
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
    public class CommentOnPersonResponse : ActivityResponse
    {
        public CommentOnPersonResponse(ActivityResponse parent) : base(parent)
        {
            Type = ActivityModelType.CommentOnPerson;
            // Summaries starts empty so entries can be added without a null check.
            Summaries = new List<PersonSummary>();
        }

        [DataMember]
        public LocalComment Comment { get; set; }
        [DataMember]
        public Person Person { get; set; }
        [DataMember]
        public List<PersonSummary> Summaries { get; set; }
        [DataMember]
        public UserConversations Commentator { get; set; }
    }
}
