/*
 * Extends the image recorder with initialization from user and ranking ids.
 */
namespace Common.Core.Images.Recorders
{
    public interface IUserRankingImageLocalRecorder : IImageLocalRecorder
    {
        void InitData(string userId, string rankingId);
    }
}
