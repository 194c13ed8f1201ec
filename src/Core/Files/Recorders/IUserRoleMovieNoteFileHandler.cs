/*
 * Declares upload and delete of a user's movie role note file.
 */
using System;

namespace Common.Core.Files.Recorders
{
    public interface IUserRoleMovieNoteFileHandler
    {
        void Upload(string userId, string movieId, Guid roleNoteId, string activityId);
        void Delete(string userid, Guid noteid);
    }
}
