/*
 * Adds and removes LocalComment entries on any ICommentables element by changing its Comments list
 * in place, so the caller must save the element afterwards.
 */
using System;
using Common.SharedObject;

namespace Common.Updaters.Notes
{
    public class ElementCommentBuilder:IElementCommentBuilder
    {
        public void AddComment(ICommentables element, LocalComment localComment)
        {
            if (element == null) throw new ArgumentNullException(nameof(element));

            if (localComment == null) throw new ArgumentNullException(nameof(localComment));

            // The list is created here if it is null, so the first comment on a new element works.
            if (element.Comments == null) element.Comments = new System.Collections.Generic.List<LocalComment>();

            element.Comments.Add(localComment);
        }

        public void RemoveComment(ICommentables element, Guid commentId)
        {
            if (element == null) throw new ArgumentNullException(nameof(element));

            // Unlike add, removal needs an existing list. RemoveAll deletes every entry with the
            // id and does nothing if none match.
            if (element.Comments == null) throw new ArgumentNullException(nameof(element.Comments));

            element.Comments.RemoveAll(a => a.Id == commentId);
        }
    }
}
