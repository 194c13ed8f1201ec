/*
 * Creates FilmItemLiked entries empty, by evaluation type, by Guid and type, or by degree, pattern
 * and type.
 */
using System;

namespace Common.SharedObject.Conversations
{
    public interface IFilmItemLikedFactory
    {
        FilmItemLiked Create();
        FilmItemLiked Create(EvaluateElementType type);
        FilmItemLiked Create(Guid id, EvaluateElementType type);
        FilmItemLiked Create(double degree , string pattern, EvaluateElementType type);
    }
}
