/*
 * Records or removes a comment activity on an entity, by comment Guid.
 */
using System;

namespace Common.Updaters.Activities
{
    public interface ICommentOnEntityActivityUpdater
    {
        void Add(Guid commentId, string entityId, string commentatorId);
        void Remove(Guid commentId);
    }
}
