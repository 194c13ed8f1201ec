/*
 * Returns the first item whose type matches, trying the requested types in the order given and
 * then every other enum value.
 */
using System.Collections.Generic;
using System.Linq;
using Common.SharedObject;
using Evrifen.Service.Utilities;

namespace Common.Core.Critics.Builders
{
    public class CategoryEvaluatedElementFinder : ICategoryEvaluatedElementFinder
    {
        public EvaluatedItemFilm Find(List<EvaluatedItemFilm> items, params EvaluateElementType[] types)
        {
            // Union keeps order and drops duplicates. For example, with Comedy and Scenario,
            // Comedy is tried first, then Scenario, then the remaining types.
            var after = Utility.GetEnumList<EvaluateElementType>().Where(a => types.All(b => b != a)).ToList();
            return types.Union(after)
                .Select(type => items.FirstOrDefault(a => a.Type == type))
                .FirstOrDefault(result => result != null);
        }
    }
}
