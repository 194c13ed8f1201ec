/*
 * Declares fetching an actor's liked role on a notable film by id, or through a variant that
 * creates one.
 */
using System;
using Common.SharedObject.Conversations;
using Common.SharedObject.PersonBases;

namespace Common.Core.Users.Critics
{
    public interface IFilmRoleNoteAdderProvider
    {
        RoleLiked GetRoleLiked(IFilmNotable episode, Guid id, ActorBase actor);
        RoleLiked GetRoleLikedWithCreation(IFilmNotable episode, ActorBase actor);
    }
}
