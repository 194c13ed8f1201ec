using System.Collections.Generic;

namespace Common.SharedObject.PersonBases
{
    /// <summary>
    /// Generic contract that completes a destination list from a source list of the same element
    /// type.
    /// </summary>
    public interface IMissingDataListCompletor
    {
        void Complete<T>(List<T> source,List<T> destination);
    }
}
