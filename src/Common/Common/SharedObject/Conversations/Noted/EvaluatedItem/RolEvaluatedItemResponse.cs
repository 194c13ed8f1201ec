/*
 * An evaluation copied from a parent EvaluatedItem, with the person it concerns added as a
 * serialized data member.
 */
using Common.SharedObject.PersonBases;
using System.Runtime.Serialization;

namespace Common.SharedObject.Conversations
{
    [DataContract]
    public class RolEvaluatedItemResponse : EvaluatedItem
    {
        public RolEvaluatedItemResponse(EvaluatedItem parent) : base(parent)
        {
        }

        [DataMember]
        public PersonBase Person { get; set; }
    }
}
