/*
 * Same Build signature as IFilmLikedItemAdder: an IFilmNotable parent and an ElementBaseLiked
 * child.
 */
using Common.SharedObject.Conversations;

namespace Common.Updaters.Notes
{
    public interface IRoleLikedItemAdder
    {
        void Build(IFilmNotable parent, ElementBaseLiked child);
    }
}
