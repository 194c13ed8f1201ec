/*
 * Extends the image recorder with initialization from user and photo ids.
 */
namespace Common.Core.Images.Recorders
{
    public interface IUserProfileImagelocalRecorder : IImageLocalRecorder
    {
        void InitData(string userId, string photoId);
    }
}
