/*
 * Contract that builds role critic item responses from a list of actors for a user id.
 */
using Common.Core.Critics.Models;
using Common.SharedObject.PersonBases;
using System.Collections.Generic;

namespace Common.Core.Critics.Builders
{
    public interface ICriticItemRoleResponseBuilder
    {
        List<CriticItemResponse> Build(List<Actor> actors, string userId);
    }
}
