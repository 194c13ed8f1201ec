/*
 * Contract that uploads a user's category note file for an episode, given series, season and
 * episode ids, and deletes it by note id.
 */
using System;

namespace Common.Core.Files.Recorders
{
    public interface IUserCategoryEpisodeNoteFileHandler
    {
        void Upload(string userId, string seriesId, string seasonId, string episodeId, Guid categoryNoteId, string activityId);
        void Delete(string userid, Guid noteid);
    }
}
