/*
 * Contract that returns pairs of a user id and a bool flag from a list of actors.
 */
using Common.SharedObject;
using Common.SharedObject.PersonBases;
using System;
using System.Collections.Generic;

namespace Common.Core.Critics.Builders
{
    public interface IUserIdsFromRolesFinder
    {
        List<Tuple<string, bool>> GetIds(List<Actor> items);
    }
}
