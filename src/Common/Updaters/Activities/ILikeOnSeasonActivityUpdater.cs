/*
 * Season like updater: Add takes series and season ids; Remove is inherited.
 */
namespace Common.Updaters.Activities
{
    public interface ILikeOnSeasonActivityUpdater:ILikeOnItemActivityUpdater
    {
        void Add(string seriesId, string seasonId, string likerId);
    }

}
