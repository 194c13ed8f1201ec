/*
 * Like updater for a single entity id; Remove is inherited from ILikeOnItemActivityUpdater.
 */
using System;

namespace Common.Updaters.Activities
{
    public interface ILikeOnEntityActivityUpdater : ILikeOnItemActivityUpdater
    {
        void Add(String entityId, String likerId);
    }

}
