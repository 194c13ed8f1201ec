/*
 * Contract that uploads a user's global note file for an episode and deletes it.
 */
namespace Common.Core.Files.Recorders
{
    public interface IUserEpisodeGlobalNoteFileHandler
    {
        void Upload(string userId, string seriesId, string seasonId, string episodeId);
        void Delete(string userid, string movieId);
    }
}
