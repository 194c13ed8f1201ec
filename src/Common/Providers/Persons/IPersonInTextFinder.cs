/*
 * Given a text, FindPersonsInText returns a list of strings.
 */
using System.Collections.Generic;
using Common.SharedObject.PersonBases;

namespace Common.Providers.Persons
{
    public interface IPersonInTextFinder
    {
        List<string> FindPersonsInText(string text);
    }
}
