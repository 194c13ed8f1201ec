/*
 * Contract whose void Compute method takes a result list and an items list of EvaluatedItem.
 */
using System.Collections.Generic;

using Common.SharedObject;

namespace Common.Core.Critics.Builders
{
    public interface IUserEvaluatedItemsProcessor
    {
        void Compute(List<EvaluatedItem> result, List<EvaluatedItem> items);
    }
}
