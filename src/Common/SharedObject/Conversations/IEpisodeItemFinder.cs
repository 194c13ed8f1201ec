/*
 * Finds a user's FilmItemLiked by series, season and episode ids plus element Guid.
 */
using System;

namespace Common.SharedObject.Conversations
{
    public interface IEpisodeItemFinder
    {
        FilmItemLiked Find(UserConversations user,string  seriesId,string seasonId,string episodeId,Guid elementId);
    }
}
