/*
 * Contract that uploads a user's category note file for a movie and deletes it by note id.
 */
using System;

namespace Common.Core.Files.Recorders
{
    public interface IUserCategoryMovieNoteFileHandler
    {
        void Upload(string userId, string movieId, Guid categoryNoteId, string activityId);
        void Delete(string userid, Guid noteid);
    }
}
