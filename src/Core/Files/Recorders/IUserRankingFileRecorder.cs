/*
 * File recorder contract extended with InitData, which takes a user id and a ranking id.
 */
namespace Common.Core.Files.Recorders
{
    public interface IUserRankingFileRecorder: IFileLocalRecorder
    {
        void InitData(string userId, string rankingId);
    }
}
