/*
 * Update takes a MovieLiked with a pattern and an int degree, returning nothing.
 */
using Common.SharedObject.Conversations;

namespace Common.Notes.Patterns
{
    public interface IMovieLikedPatternBuilder
    {
        void Update(MovieLiked movie, string pattern, int degree);
    }
}
