using System;
using Common.SharedObject.PersonBases;

namespace Common.SharedObject.Conversations
{
    /// <summary>
    /// Creates RoleLiked entries empty, for an actor, for an actor with a Guid, or with a degree, a
    /// pattern and an actor.
    /// </summary>
    public interface IRoleLikedFactory
    {
        RoleLiked Create();
        RoleLiked Create(Guid id , ActorBase actor);
        RoleLiked Create(ActorBase actor);
        RoleLiked Create(double degree , string pattern,ActorBase actor);
    }
}
