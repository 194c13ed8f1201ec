/*
 * Create builds a FilmItemLikedWithImage from a FilmItemLiked.
 */
using Common.SharedObject.Conversations;

namespace Common.Factories
{
    public interface IItemLikedWithImageFactory
    {
        FilmItemLikedWithImage Create(FilmItemLiked model);
    }
}
