/*
 * Creates EvaluatedItem entries from a note id, optionally with a note value, a noter and a
 * comment.
 */
using System;

namespace Common.SharedObject
{
    public interface IEvaluateItemFactory
    {
        EvaluatedItem Create(Guid itemNoteId, double note, string noter, string comment);
        EvaluatedItem Create(Guid itemNoteId, double note, string noter);
        EvaluatedItem Create(Guid itemNoteId);
    }
}
