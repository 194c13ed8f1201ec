/*
 * Build takes an IFilmNotable parent and an ElementBaseLiked child.
 */
using Common.SharedObject.Conversations;

namespace Common.Updaters.Notes
{
    public interface IFilmLikedItemAdder
    {
        void Build(IFilmNotable parent, ElementBaseLiked child);
    }
}
