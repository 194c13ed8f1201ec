/*
 * Reads persons from the Mongo person collections by page URL, id or id list, by scanning names in
 * a text, or as a full list ranked by pertinence.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Datas;
using Common.SharedObject.Persons;
using Common.SharedObject.PersonBases;
using Evrifen.Service.Utilities;

namespace Common.Providers.Persons
{
    public class PersonsProvider : IPersonsProvider
    {
        public List<Person> GetPersons(ICollection<string> urls)
        {
            if (urls == null) throw new ArgumentNullException("urls");
            return MongoContext.Instance.PersonFactory.GetPersonsByUrls(urls);
        }

        public List<PersonBase> GetPersonInText(string text)
        {
            // Unlike PersonInTextFinder, this reloads the name list on every call, keeps numeric
            // names and returns the entities, not ids. A null text is padded to "  " and matches
            // nothing.
            return MongoContext.Instance.PersonBaseFactory.GetPersonWithNames().Where(a => a.FullName != null && (" " + text + " ").ToLower().
                        Contains(" " + (a.FullName.ToLower()) + " ")
                ).ToList();
        }

        public Person GetPersonByLink(string link)
        {
            // A null or empty link returns null without querying.
            if (!Utility.IsNullOrEmpty(link))
            {
               return MongoContext.Instance.PersonFactory.GetPersonByUrl(link);
            }

            return null;
        }

        /// <summary>
        /// Returns null when no person has this id.
        /// </summary>
        public Person GetPersonById(string personId)
        {
            return
                MongoContext.Instance.PersonFactory.GetCollectionQuery().FirstOrDefault(a => a.Id == personId);
        }

        public List<Person> GetAllPersons()
        {
            // Loads every person, then orders them so the highest GetPertinence value comes first.
            return
                MongoContext.Instance.PersonFactory.GetItems().OrderByDescending(a => a.GetPertinence()).ToList();
        }

        public List<Person> GetPersonsByIds(IEnumerable<string> ids)
        {
            // The ids sequence is enumerated by the query; unknown ids simply produce no result.
            return
                MongoContext.Instance.PersonFactory.GetCollectionQuery().Where(a => ids.Contains(a.Id))
                    .ToList();
        }
    }
}
