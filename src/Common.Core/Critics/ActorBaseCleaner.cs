/*
 * Walks a collection of liked series down through seasons and episodes to each role, skipping any
 * level whose collection is null. At every role it replaces the person with a new ActorBase built
 * from the current one. A null top-level collection is ignored.
 */
using System.Collections.Generic;
using Common.SharedObject.Conversations;
using Common.SharedObject.PersonBases;

namespace Common.Core.Critics
{
    public class ActorBaseCleaner : IActorBaseCleaner
    {
        public void Clean(ICollection<SeriesLiked> series)
        {
            if (series == null)
                return;

            foreach (var seriesLiked in series)
            {
                if (seriesLiked.SeasonLikeds == null) continue;

                foreach (var seasonLiked in seriesLiked.SeasonLikeds)
                {
                    if (seasonLiked.EpisodeLikeds == null) continue;

                    foreach (var episodeLiked in seasonLiked.EpisodeLikeds)
                    {
                        if (episodeLiked.Roles == null) continue;

                        foreach (var roleLiked in episodeLiked.Roles)
                        {
                            // The reference is replaced inside the caller's own objects, so the
                            // change shows through the same collection; nothing is returned.
                            roleLiked.Person = new ActorBase(roleLiked.Person);
                        }
                    }
                }
            }
        }
    }
}
