/*
 * Liked actor that also exposes a read-only pattern string.
 */
namespace Common.SharedObject.Conversations
{
    public interface IRoleLiked :IActorLiked
    {
        string Pattern { get; }
    }
}
