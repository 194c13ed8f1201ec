/*
 * File recorder contract extended with InitData, which takes a user id and an entity id.
 */
namespace Common.Core.Files.Recorders
{
    public interface IUserGlobalNoteFileRecorder: IFileLocalRecorder
    {
        void InitData(string userId,string entityId);
    }
}
