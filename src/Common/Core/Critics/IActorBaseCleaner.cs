/*
 * Contract that cleans actor data within a collection of liked series.
 */
using Common.SharedObject.Conversations;
using System.Collections.Generic;

namespace Common.Core.Critics
{
    public interface IActorBaseCleaner
    {
        void Clean(ICollection<SeriesLiked> series);
    }
}
