/*
 * Adds a read-only Guid CommentId on top of IExtrableElement.
 */
using System;

namespace Common.Datas.CollectionFactories.Activities
{
    public interface IExtrableComment : IExtrableElement
    {
        Guid CommentId { get; }

    }
}
