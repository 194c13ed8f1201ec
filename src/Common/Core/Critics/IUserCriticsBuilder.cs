/*
 * Contract that builds an ElementBaseLiked from a user-critic-able item, a noter, an optional
 * element id, a value and a comment.
 */
using Common.SharedObject.Conversations;
using Common.Updaters.Notes;
using System;

namespace Common.Core.Critics
{
    public interface IUserCriticsBuilder
    {
        ElementBaseLiked Build(IUserFilmCriticable item, string noter, Guid? elementId, double value, string comment);
    }
}
