/*
 * Contract exposing a readable and writable list of LocalComment.
 */
using System.Collections.Generic;
using Common.SharedObject;

namespace Common.Updaters.Notes
{
    public interface ICommentables
    {
        List<LocalComment> Comments { get; set; }
    }
}
