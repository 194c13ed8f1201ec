/*
 * Contract that returns pairs of a user id and a bool flag from evaluated items.
 */
using Common.SharedObject;
using System;
using System.Collections.Generic;


namespace Common.Core.Critics.Builders
{
    public interface IUserIdsFromCriticsFinder
    {
        List<Tuple<string, bool>> GetIds(List<EvaluatedItem> items);
    }
}
