using System;
using System.Runtime.Serialization;
using Common.SharedObject.PersonBases;

namespace Common.SharedObject.Conversations
{
    /// <summary>
    /// The user's note on an actor's role in a movie or an episode
    /// </summary>
    [Serializable]
    [DataContract]
    public class RoleLiked : ElementBaseLiked, IRoleLiked
    {
        public RoleLiked()
        {
        }

        public RoleLiked(ElementBaseLiked parent) : base(parent)
        {
        }

        [DataMember]
        public ActorBase Person { get; set; }

        public ActorBase Actor => Person;
    }
}
