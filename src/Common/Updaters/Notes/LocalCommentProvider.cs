/*
 * Runs read-only lookups over one ICommentables' Comments list, which is captured when the object
 * is built.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.SharedObject;

namespace Common.Updaters.Notes
{
    public class LocalCommentProvider:ILocalCommentProvider
    {
        private readonly ICommentables _commentables;

        public LocalCommentProvider(ICommentables commentables)
        {
            // The list must already exist, so a null list fails here once rather than on each
            // query.
            if (commentables.Comments == null) throw new ArgumentNullException(nameof(commentables.Comments));

            _commentables = commentables;
        }

        public LocalComment GetComment(Guid commentId)
        {
            // Returns null when no comment has the id. GetComments returns an empty list when the
            // commentator has none.
            return _commentables.Comments.FirstOrDefault(a => a.Id == commentId);
        }

        public List<LocalComment> GetComments(string commentator)
        {
            return _commentables.Comments.Where(a => a.Commentator == commentator).ToList();
        }
    }
}
