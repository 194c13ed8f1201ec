/*
 * Creates RoleEvaluateItem entries for an actor from a note id, a value and a noter, optionally
 * with a comment.
 */
using System;

namespace Common.SharedObject
{
    public interface IEvaluatedRoleFactory
    {
        RoleEvaluateItem Create(Guid itemNoteId, double note, string noter, string actorId);
        RoleEvaluateItem Create(Guid itemNoteId, double note, string noter, string actorId, string comment);
    }
}
