/*
 * Declares upload and delete of a user's series-level note file.
 */
namespace Common.Core.Files.Recorders
{
    public interface IUserSeriesGlobalNoteFileHandler
    {
        void Upload(string userId, string seriesId);
        void Delete(string userid, string seriesId);
    }
}
