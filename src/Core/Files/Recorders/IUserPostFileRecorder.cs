/*
 * File recorder contract extended with InitData, which takes a user id and a post id.
 */
namespace Common.Core.Files.Recorders
{
    public interface IUserPostFileRecorder: IFileLocalRecorder
    {
        void InitData(string userId, string postId);
    }
}
