/*
 * Contract that returns pairs of a user id and a bool flag from EvaluatedElement items.
 */
using Common.SharedObject;
using System;
using System.Collections.Generic;

namespace Common.Core.Critics.Builders
{
    public interface IUserIdsFromLocalCriticsFinder
    {
        List<Tuple<string, bool>> GetIds(List<EvaluatedElement> items);
    }
}
