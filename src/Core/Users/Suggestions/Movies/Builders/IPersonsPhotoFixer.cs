/*
 * Declares a Fix pass over any sequence of persons that returns nothing.
 */
using System.Collections.Generic;
using Common.SharedObject.PersonBases;

namespace Common.Core.Users.Suggestions.Movies.Builders
{
    public interface IPersonsPhotoFixer
    {
        void Fix(IEnumerable<PersonBase> persons);
    }
}
