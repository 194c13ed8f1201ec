/*
 * Like takes the liker, series, season and episode ids, and a tolike flag.
 */
using System;

namespace Common.Updaters._Series.Seasons.Episodes
{
    public interface IEpisodeLiker
    {
        void Like(string liker, string seriesId, string seasonId, string episodeId, Boolean tolike);
    }
}
