/*
 * Returns a single LocalComment by Guid, or a list of LocalComment for a commentator string.
 */
using Common.SharedObject;
using System;
using System.Collections.Generic;

namespace Common.Updaters.Notes
{
    public interface ILocalCommentProvider
    {
        LocalComment GetComment(Guid commentId);

        List<LocalComment> GetComments(String commentator);
    }
}
