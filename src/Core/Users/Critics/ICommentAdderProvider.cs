/*
 * Declares getting a comment for a commentable parent and a given comment.
 */
using Common.SharedObject;
using Common.Updaters.Notes;

namespace Common.Core.Users.Critics
{
    public interface ICommentAdderProvider
    {
        LocalComment GetComment(ICommentables parent, LocalComment comment);
    }
}
