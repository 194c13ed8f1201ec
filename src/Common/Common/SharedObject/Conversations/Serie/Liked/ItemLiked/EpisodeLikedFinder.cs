/*
 * Returns a user's liked episode by series, season and episode Id. Only a null user throws; any
 * other gap or mismatch in the chain gives null.
 */
using System;
using System.Linq;

namespace Common.SharedObject.Conversations
{
    public class EpisodeLikedFinder : IEpisodeLikedFinder
    {
        public EpisodeLiked Find(UserConversations user, string seriesId, string seasonId, string episodeId)
        {
            if (user == null) throw new ArgumentNullException(nameof(user));
            var myEpisode = user.Series?.Elements?.FirstOrDefault(a => a.Series?.Id == seriesId)
                ?.SeasonLikeds?.FirstOrDefault(a => a.Season?.Id == seasonId)
                ?.EpisodeLikeds?.FirstOrDefault(a => a.Episode?.Id == episodeId);
            return myEpisode;
        }
    }
}
