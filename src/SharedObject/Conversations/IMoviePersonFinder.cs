/*
 * Looks up an Actor from a person link string.
 */
using Common.SharedObject.PersonBases;

namespace Common.SharedObject.Conversations
{
    public interface IMoviePersonFinder
    {
        Actor FindActor(string link);
    }
}
