/*
 * Searches an entity's comment tree depth-first for a comment id. Each comment is checked, then
 * its replies are searched recursively before the next sibling is visited. The result is the first
 * match, or null when no comment in the tree has that id.
 */
using System;
using System.Linq;
using Common.SharedObject;
using Common.Updaters.Notes;

namespace Common.Updaters.Movies
{
    public class CommentRecursiveFinder : ICommentRecursiveFinder
    {
        public LocalComment Find(ICommentables entity, Guid commentId)
        {
            // A null root throws at once. Recursive calls pass comments taken from the tree.
            if (entity == null) throw new ArgumentNullException(nameof(entity));

            foreach (var comment in entity.Comments)
            {
                if (comment.Id == commentId)
                {
                    return comment;
                }
                // Leaf comments are not recursed into. A null result from a subtree lets the loop
                // continue with the later siblings.
                if (comment.Comments.Any())
                {
                    var fcomment = Find(comment, commentId);
                    if (fcomment != null)
                        return fcomment;
                }
            }
            return null;
        }
    }
}
