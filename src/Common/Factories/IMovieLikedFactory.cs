/*
 * Create builds a MovieLiked from a Cinema, matching the shape of one GetMovie overload.
 */
using Common.SharedObject.Cinemas;
using Common.SharedObject.Conversations;

namespace Common.Factories
{
    public interface IMovieLikedFactory
    {
        MovieLiked Create(Cinema movie);
    }
}
