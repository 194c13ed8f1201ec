/*
 * Finds a user's episode RoleLiked by series, season and episode ids plus Guid.
 */
using System;

namespace Common.SharedObject.Conversations
{
    public interface IEpisodeRoleItemFinder
    {
        RoleLiked Find(UserConversations user,string  seriesId,string seasonId,string episodeId,Guid elementId);
    }
}
