/*
 * Extends the image recorder with initialization from user and photo ids.
 */
namespace Common.Core.Images.Recorders
{
    public interface IUserImageLocalRecorder : IImageLocalRecorder
    {
        void Init(string userId, string photoId);
    }
}
