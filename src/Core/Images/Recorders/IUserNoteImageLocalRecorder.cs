/*
 * Extends the image recorder with initialization from user and note ids.
 */
namespace Common.Core.Images.Recorders
{
    public interface IUserNoteImageLocalRecorder : IImageLocalRecorder
    {
        void InitData(string userId, string noteId);
    }
}
