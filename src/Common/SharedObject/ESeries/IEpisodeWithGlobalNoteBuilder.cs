/*
 * Builds an EpisodeWithUserGlobalNote from an episode, its series and season ids, and the user.
 */
using Common.SharedObject.Conversations;

namespace Common.SharedObject.ESeries
{
    public interface IEpisodeWithGlobalNoteBuilder
    {
       EpisodeWithUserGlobalNote Build(string seriesId,string seasonId, Episode episode, UserConversations user);
    }
}
