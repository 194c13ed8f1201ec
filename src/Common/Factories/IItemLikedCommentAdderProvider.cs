/*
 * GetComment takes an ICommentables entity and a LocalComment and returns a LocalComment.
 */
using Common.SharedObject;
using Common.Updaters.Notes;
using Common.SharedObject.Conversations;

namespace Common.Factories
{
    public interface IItemLikedCommentAdderProvider
    {
        LocalComment GetComment(ICommentables entity,LocalComment comment);
    }
}
