/*
 * Declares creating a profile photo propager from a string list of users and a film list.
 */
using System.Collections.Generic;
using Common.SharedObject;

namespace Common.Core.PhotoPropagers
{
    public interface IPersonProfilPhotoPropagerFactory
    {
        IPersonProfilPhotoPropager GetPersonProfilPhotoPropager(List<string> users, List<Film> movies);
    }
}
