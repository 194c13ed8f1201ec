/*
 * Contract that uploads and deletes a user's global note file for a movie.
 */
namespace Common.Core.Files.Recorders
{
    public interface IUserMovieGlobalNoteFileHandler
    {
        void Upload(string userId,string movieId);
        void Delete(string userid, string movieId);
    }
}
