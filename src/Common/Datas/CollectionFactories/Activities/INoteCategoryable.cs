/*
 * Exposes only a read-only Guid CategoryNoteId; ILikeCategoryNotable declares the same member.
 */
using System;

namespace Common.Datas.CollectionFactories.Activities
{
    public interface INoteCategoryable
    {
        Guid CategoryNoteId { get; }

    }
}
