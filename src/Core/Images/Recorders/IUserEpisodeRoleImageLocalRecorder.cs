/*
 * Extends the image recorder with initialization from user, episode, role and photo ids.
 */
namespace Common.Core.Images.Recorders
{
    public interface IUserEpisodeRoleImageLocalRecorder : IImageLocalRecorder
    {
        void InitData(string userId, string seriesId, string seasonId, string episodeId, string roleId, string photoId);
    }
}
