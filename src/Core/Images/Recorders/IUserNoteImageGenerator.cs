/*
 * Declares getting an image string for a user note, with one overload for a movie and one for an
 * episode.
 */
namespace Common.Core.Images.Recorders
{
    public interface IUserNoteImageGenerator
    {
        string GetImage(string userId, string movieId, string noteId);
        string GetImage(string userId, string seriesId, string seasonId, string episodeId, string noteId);
    }
}
