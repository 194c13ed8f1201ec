/*
 * Episode like updater: Add needs series, season and episode ids, while the inherited Remove takes
 * a single item id.
 */
namespace Common.Updaters.Activities
{
    public interface ILikeOnEpisodeActivityUpdater: ILikeOnItemActivityUpdater
    {
        void Add(string seriesId, string seasonId, string episodeId, string likerId);
    }

}
