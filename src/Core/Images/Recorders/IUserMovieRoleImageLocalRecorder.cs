/*
 * Extends the image recorder with user, movie, role note and photo ids.
 */
namespace Common.Core.Images.Recorders
{
    public interface IUserMovieRoleImageLocalRecorder : IImageLocalRecorder
    {
        void InitData(string userId, string movieId, string roleNoteId, string photoId);
    }
}
