/*
 * Builds a new PersonProfilPhotoPropager for the given user ids and films, each resolving its own
 * dependencies.
 */
using System.Collections.Generic;
using Common.SharedObject;

namespace Common.Core.PhotoPropagers
{
    public class PersonProfilPhotoPropagerFactory : IPersonProfilPhotoPropagerFactory
    {
        public IPersonProfilPhotoPropager GetPersonProfilPhotoPropager(List<string> users, List<Film> films)
        {
            return new PersonProfilPhotoPropager(users, films);
        }
    }
}
