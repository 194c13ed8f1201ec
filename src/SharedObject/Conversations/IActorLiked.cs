/*
 * Liked item that exposes its ActorBase.
 */
using Common.SharedObject.PersonBases;

namespace Common.SharedObject.Conversations
{
    public interface IActorLiked
    {
        ActorBase Actor { get; }
    }
}
