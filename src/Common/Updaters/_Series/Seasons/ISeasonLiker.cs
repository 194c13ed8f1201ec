/*
 * Like takes the liker, series and season ids, and a toLike flag.
 */
using System;

namespace Common.Updaters._Series.Seasons
{
    public interface ISeasonLiker
    {
        void Like(string liker, string seriesId, string seasonId, Boolean toLike);
    }
}
