/*
 * Extends the image recorder with user, movie, category note and photo ids.
 */
namespace Common.Core.Images.Recorders
{
    public interface IUserMovieCategoryImageLocalRecorder : IImageLocalRecorder
    {
        void InitData(string userId, string movieId, string categoryNoteId, string photoId);
    }
}
