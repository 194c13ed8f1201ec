/*
 * A PersonBase with a role, held both as text and as a RoleEntity. Both are filled by the copy
 * constructor only when the parent has them.
 */
using System.Runtime.Serialization;

namespace Common.SharedObject.PersonBases
{
    [DataContract]
    [KnownType(typeof(Actor))]
    public class ActorBase : PersonBase
    {
        public ActorBase(PersonBase parent) : base(parent)
        {
        }

        public ActorBase()
        {
        }

        [DataMember]
        public string Role { get; set; }
        [DataMember]
        public RoleEntity RoleEntity { get; set; }
    }
}
