using System;
using Common.SharedObject;

namespace Common.Updaters.Notes
{
    /// <summary>
    /// Builds a LocalComment by providing just the text.
    /// </summary>
    public interface ICommentFactory
    {
        LocalComment CreateComment(String commentator, String comment);

        /// <summary>
        /// Overload without text; the commentator is still required.
        /// </summary>
        LocalComment CreateComment(String commentator);
    }
}
