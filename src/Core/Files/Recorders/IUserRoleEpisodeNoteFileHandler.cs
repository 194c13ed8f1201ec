/*
 * Contract that uploads a user's role note file for an episode, given a role note id, and deletes
 * it by note id.
 */
using System;

namespace Common.Core.Files.Recorders
{
    public interface IUserRoleEpisodeNoteFileHandler
    {
        void Upload(string userId, string seriesId, string seasonId, string episodeId, Guid roleNoteId, string activityId);
        void Delete(string userid, Guid noteid);
    }
}
