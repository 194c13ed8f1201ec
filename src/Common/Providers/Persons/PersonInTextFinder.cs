/*
 * Finds the ids of persons whose full name occurs as a whole, space-delimited phrase in a text.
 * The name list is loaded once per instance and reused on later calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Datas;
using Common.SharedObject.PersonBases;
using Evrifen.Service.Utilities;

namespace Common.Providers.Persons
{
    public class PersonInTextFinder : IPersonInTextFinder
    {
        private List<PersonBase> persons;

        public List<string> FindPersonsInText(string text)
        {
            // The list is cached after the first load; if the load yields null, the field stays
            // null, so the next call tries again, and this call returns an empty list.
            if (persons == null)
            {
                persons = MongoContext.Instance.PersonBaseFactory.GetPersonWithNames();
            }

            // Both sides are padded with spaces, so the name "Ann" matches "meet ann today" but
            // not "annual" or "ann,". Numeric names are skipped.
            return persons?.Where(a => !Utility.IsNullOrEmpty(a.FullName) && !Utility.IsNumeric(a.FullName) &&
                    (" " + text.ToLower() + " ").
                        Contains(" " + (a.FullName.ToLower()) + " ")
                ).Select(a => a.Id).ToList() ?? new List<string>();
        }
    }
}
