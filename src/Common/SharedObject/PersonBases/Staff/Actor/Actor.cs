/*
 * An ActorBase with an evaluated element. The copy constructor sets it only if the parent is
 * itself an Actor.
 */
using System.Runtime.Serialization;

namespace Common.SharedObject.PersonBases
{
    [DataContract]
    public class Actor : ActorBase
    {
        public Actor(PersonBase parent) : base(parent)
        {
        }

        public Actor()
        {
            EvaluateElement = new EvaluatedElement();
        }

        [DataMember]
        public EvaluatedElement EvaluateElement { get; set; }
    }
}
