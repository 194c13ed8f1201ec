/*
 * Walks a user's liked series down to one season and episode by their Ids, then returns the
 * episode's local critic entry with the given Guid.
 */
using System;
using System.Linq;

namespace Common.SharedObject.Conversations
{
    public class EpisodeCategoryItemFinder : IEpisodeItemFinder
    {
        public FilmItemLiked Find(UserConversations user, string seriesId, string seasonId, string episodeId, Guid elementId)
        {
            if (user == null) throw new ArgumentNullException(nameof(user));
            var myEpisode = user.Series?.Elements?.FirstOrDefault(a => a.Series?.Id == seriesId)
                ?.SeasonLikeds?.FirstOrDefault(a => a.Season?.Id == seasonId)
                ?.EpisodeLikeds?.FirstOrDefault(a => a.Episode?.Id == episodeId);
            // A missing level anywhere in the chain, or no matching entry, produces null.
            var element = myEpisode?.LocalCritics?.Elements?.FirstOrDefault(a => a.Id == elementId);
            return element;
        }
    }
}
