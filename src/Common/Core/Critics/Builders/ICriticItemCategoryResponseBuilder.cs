/*
 * Contract that turns EvaluatedElement items into a list of critic item responses for a user id.
 */
using Common.Core.Critics.Models;
using Common.SharedObject;
using System.Collections.Generic;

namespace Common.Core.Critics.Builders
{
    public interface ICriticItemCategoryResponseBuilder
    {
        List<CriticItemResponse> Build(List<EvaluatedElement> items, string userId);
    }
}
