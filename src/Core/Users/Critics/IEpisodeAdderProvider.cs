/*
 * Declares getting the liked entry for an episode within a liked season.
 */
using Common.SharedObject.Conversations;
using Common.SharedObject.ESeries;

namespace Common.Core.Users.Critics
{
    public interface IEpisodeAdderProvider
    {
        EpisodeLiked GetEpisode(SeasonLiked season, Episode episode);
    }
}
