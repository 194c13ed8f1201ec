/*
 * Shared Remove for the entity, episode and season like updaters, keyed by item id and liker id.
 */
using System;

namespace Common.Updaters.Activities
{
    public interface ILikeOnItemActivityUpdater 
    {
        void Remove(String itemId, String likerId);
    }
    
}
