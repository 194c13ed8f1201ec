/*
 * Declares getting the liked entry for a season within a liked series.
 */
using Common.SharedObject.Conversations;
using Common.SharedObject.ESeries;

namespace Common.Core.Users.Critics
{
    public interface ISeasonAdderProvider
    {
        SeasonLiked GetSeason(SeriesLiked series, Season season);
    }
}
