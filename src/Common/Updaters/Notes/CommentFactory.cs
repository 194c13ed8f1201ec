/*
 * Builds new LocalComment records, each stamped with a fresh Guid id and the local current time.
 * One overload sets both the commentator and the text; the other sets only the commentator and
 * leaves Comment unset.
 */
using System;
using Common.SharedObject;
using Evrifen.Service.Utilities;

namespace Common.Updaters.Notes
{
    public class CommentFactory:ICommentFactory
    {
        public LocalComment CreateComment(string commentator, string comment)
        {
            // Both overloads reject a null or empty commentator through Utility.IsNullOrEmpty, and
            // report even an empty string as ArgumentNullException.
            if(Utility.IsNullOrEmpty(commentator)) throw new ArgumentNullException(nameof(commentator));

            if(Utility.IsNullOrEmpty(comment)) throw new ArgumentNullException(nameof(comment));

            return new LocalComment
            {
                Id = Guid.NewGuid(),
                Comment = comment,
                Commentator = commentator,
                Date = DateTime.Now,
            };
        }

        public LocalComment CreateComment(string commentator)
        {
            if (Utility.IsNullOrEmpty(commentator)) throw new ArgumentNullException(nameof(commentator));

            return new LocalComment
            {
                Id = Guid.NewGuid(),
                Commentator = commentator,
                Date = DateTime.Now,
            };
        }
    }
}
