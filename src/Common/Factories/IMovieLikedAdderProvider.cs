/*
 * GetMovie yields a MovieLiked either from a Cinema or from a string id.
 */
using Common.SharedObject.Cinemas;
using Common.SharedObject.Conversations;

namespace Common.Factories
{
    public interface IMovieLikedAdderProvider
    {
        MovieLiked GetMovie(Cinema movie);

        MovieLiked GetMovie(string id);
    }
}
