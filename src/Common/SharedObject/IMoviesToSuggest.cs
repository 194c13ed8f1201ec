/*
 * Holds suggested movie items under an id, plus a compute check and a compile lock.
 */
using System.Collections.Generic;

namespace Common.SharedObject
{
    public interface  IMoviesToSuggest 
    {
        string Id { get; set; }
        List<MoviesToSuggestItem> Items { get; set; }
        bool ToCompute();
        void LockCompile();
    }
}
