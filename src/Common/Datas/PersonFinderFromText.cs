using System;
using System.Collections.Generic;
using System.Linq;
using Common.Containers;
using Common.Providers.Persons;
using Common.SharedObject.PersonBases;
using Unity;

namespace Common.Datas
{
    public class PersonFinderFromText
    {
        private readonly string _text;

        public List<PersonBase> Persons { get; } 
        private PersonFinderFromText()
        {
            Persons = new List<PersonBase>();
        }

        public PersonFinderFromText(string text):this()
        {
            _text = text;
        }

        /// <summary>
        /// Resolves the text finder and person provider from the shared container, turns the ids
        /// found in _text into PersonBase summaries with id, name, photo and link, and appends them
        /// to Persons. Calling it again appends the same persons again. It returns this so calls
        /// can be chained after the constructor. Any failure is written to the console and rethrown
        /// unchanged.
        /// </summary>
        public PersonFinderFromText Find()
        {
            try
            {
                // Find in text persons links
                var personInTextFinder = UnityContainerCommon.GetContainer().Resolve<IPersonInTextFinder>();
                var personIdsFromProvider = personInTextFinder.FindPersonsInText(_text);
                var personsProvider = UnityContainerCommon.GetContainer().Resolve<IPersonsProvider>();

                Persons.AddRange(personsProvider.GetPersonsByIds(personIdsFromProvider).Select(a => new PersonBase()
                {
                    Id = a.Id,
                    FullName = a.FullName,
                    Photo = a.Photo,
                    Link = a.Link
                })); 
                return this;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                throw;
            }
        }  
    }
}
