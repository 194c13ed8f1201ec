/*
 * Declares upload and delete of a user's season-level note file.
 */
namespace Common.Core.Files.Recorders
{
    public interface IUserSeasonGlobalNoteFileHandler
    {
        void Upload(string userId, string seriesId, string seasonId);
        void Delete(string userid, string movieId);
    }
}
