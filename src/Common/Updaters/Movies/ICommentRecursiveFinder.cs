/*
 * Find looks up a LocalComment by Guid within an ICommentables entity.
 */
namespace Common.Updaters.Movies
{
    using SharedObject;
    using System;

    public interface ICommentRecursiveFinder
    {
        LocalComment Find(Notes.ICommentables entity, Guid commentId);
    }
}
