/*
 * Extends the image recorder with initialization from user, episode, category note and photo ids.
 */
namespace Common.Core.Images.Recorders
{
    public interface IUserEpisodeCategoryImageLocalRecorder : IImageLocalRecorder
    {
        void InitData(string userId, string seriesId, string seasonId, string episodeId, string categoryNoteId, string photoId);
    }
}
