/*
 * Contract that finds one EvaluatedItemFilm in a list, using any number of EvaluateElementType
 * values passed as params.
 */
using Common.SharedObject;
using Common.SharedObject.ESeries;
using System.Collections.Generic;

namespace Common.Core.Critics.Builders
{
    public interface ICategoryEvaluatedElementFinder
    {
        EvaluatedItemFilm Find(List<EvaluatedItemFilm> items,params EvaluateElementType[] types);
    }
}
