/*
 * Creates RoleEvaluateItem notes tying a noter's note to an actor id; the comment overload builds
 * the same item and then sets Comment.
 */
using System;

namespace Common.SharedObject
{
    public class EvaluatedRoleFactory : IEvaluatedRoleFactory
    {
        public RoleEvaluateItem Create(Guid itemNoteId, double note, string noter, string actorId)
        {
            return new RoleEvaluateItem
            {
                Id = itemNoteId,
                Note = note,
                Noter = noter,
                ActorId = actorId
            };
        }

        public RoleEvaluateItem Create(Guid itemNoteId, double note, string noter, string actorId, string comment)
        {
            var response = Create(itemNoteId, note, noter, actorId);
            response.Comment = comment;
            return response;
        }
    }
}
