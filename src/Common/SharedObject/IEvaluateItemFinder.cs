/*
 * Finds an EvaluatedItem by Guid, either as a category or as a role.
 */
using System;

namespace Common.SharedObject
{
    public interface IEvaluateItemFinder
    {
        EvaluatedItem FindCategory(Guid evaluteId);
        EvaluatedItem FindRole(Guid evaluteId);
    }
}
