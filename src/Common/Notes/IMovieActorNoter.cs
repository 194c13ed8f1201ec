/*
 * Extends IMovieElementNoter with Note, which takes an actor link and a nullable element Guid.
 */
using System;
using Common.SharedObject.Conversations;

namespace Common.Notes
{
    public interface IMovieActorNoter : IMovieElementNoter
    {
        ElementBaseLiked Note(string noter, string entityId, Guid? elementId, double degree, string actorLink);

    }
}
