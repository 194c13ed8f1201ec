/*
 * An evaluated item that also records the id of an actor.
 */
using System;
using System.Runtime.Serialization;

namespace Common.SharedObject
{
    [Serializable]
    [DataContract]
    public class RoleEvaluateItem : EvaluatedItem
    {
        [DataMember]
        public string ActorId { get; set; }
    }
}
