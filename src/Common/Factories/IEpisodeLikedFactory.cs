/*
 * Create builds an EpisodeLiked from an Episode.
 */
using Common.SharedObject.Conversations;
using Common.SharedObject.ESeries;

namespace Common.Factories
{
    public interface IEpisodeLikedFactory
    {
        EpisodeLiked Create(Episode episode);
    }
}
