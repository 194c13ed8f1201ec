/*
 * Read-only LikerId plus CategoryNoteId, the same Guid member INoteCategoryable declares.
 */
using System;

namespace Common.Datas.CollectionFactories.Activities
{
    public interface ILikeCategoryNotable
    {
        string LikerId { get; }

        Guid CategoryNoteId { get; }

    }
}
