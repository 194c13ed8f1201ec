/*
 * Declares getting the liked element for a criticable item by critic id.
 */
using System;
using Common.SharedObject.Conversations;
using Common.Updaters.Notes;

namespace Common.Core.Users.Critics
{
    public interface ICriticAdderProvider
    {
        ElementBaseLiked GetCritic(IUserFilmCriticable criticable, Guid criticId);
    }
}
