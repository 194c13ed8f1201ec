/*
 * Generic contract that completes a destination list from a source list of the same type.
 */
using System.Collections.Generic;

namespace Common.SharedObject.PersonBases
{
    public interface IDataListOrderClassifier
    {
        void Complete<T>(List<T> source, List<T> destination);
    }
}
