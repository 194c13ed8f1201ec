/*
 * Extends IMovieElementNoter with Note, which takes a pattern and an EvaluateElementType instead
 * of an actor link.
 */
using System;
using Common.SharedObject;
using Common.SharedObject.Conversations;

namespace Common.Notes
{
    public interface IMovieCategoryNoter : IMovieElementNoter
    {
        ElementBaseLiked Note(string noter, string movieId, Guid? noteElementId, double degree, string pattern, EvaluateElementType type);

    }
}
