/*
 * Declares getting a liked film item by note id and evaluation element type.
 */
using System;
using Common.SharedObject;
using Common.SharedObject.Conversations;

namespace Common.Core.Users.Critics
{
    public interface IFilmCategoryNoteAdderProvider
    {
        FilmItemLiked GetItem(IFilmNotable film, Guid id, EvaluateElementType type);
    }
}
