/*
 * Exposes a read-only Guid CriticId; ILikeActivityCritic extends it with Liker.
 */
using System;

namespace Common.Datas.CollectionFactories.Activities
{
    public interface IActivityCritic
    {
        Guid CriticId { get; }
    }
}
