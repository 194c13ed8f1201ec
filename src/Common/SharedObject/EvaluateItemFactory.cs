/*
 * Builds EvaluatedItem notes in layers: the id-only overload creates the object, the
 * three-argument one adds note and noter, and the four-argument one adds a comment.
 */
using System;

namespace Common.SharedObject
{
    public class EvaluateItemFactory : IEvaluateItemFactory
    {
        public EvaluatedItem Create(Guid itemNoteId, double note, string noter, string comment)
        {
            var response = Create(itemNoteId, note, noter);
            response.Comment = comment;
            return response;
        }

        public EvaluatedItem Create(Guid itemNoteId, double note, string noter)
        {
            var response = Create(itemNoteId);
            response.Note = note;
            response.Noter = noter;
            return response;
        }

        public EvaluatedItem Create(Guid itemNoteId)
        {
            // Note stays 0 and Noter and Comment null.
            return new EvaluatedItem
            {
                Id = itemNoteId
            };
        }
    }
}
