/*
 * Declares loading the films linked to a list of person ids.
 */
using System.Collections.Generic;
using Common.SharedObject;

namespace Common.Core.PhotoPropagers
{
    public interface IPersonFilmsLoader
    {
        List<Film> Load(List<string> personIds);
    }
}
