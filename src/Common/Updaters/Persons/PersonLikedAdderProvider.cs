/*
 * Finds the user's PersonLiked entry for a person by comparing GetLink values, and creates it when
 * none matches.
 */
using Common.SharedObject.Conversations;
using Common.SharedObject.Persons;
using System;
using System.Linq;
using Common.SharedObject.PersonBases;

namespace Common.Updaters.Persons
{
    public class PersonLikedAdderProvider:IPersonLikedAdderProvider
    {
        private readonly IPersonBaseFactory _personBaseFactory;

        public PersonLikedAdderProvider()
        {
            _personBaseFactory = new PersonBaseFactory();
        }

        public PersonLiked GetPerson(UserConversations user, Person person)
        {
            if (user == null) throw new ArgumentNullException(nameof(user));

            if (person == null) throw new ArgumentNullException(nameof(person));

            // A missing entry is built from the person through PersonBaseFactory and appended to
            // user.Persons.Elements. Repeated calls therefore return the same entry and the list
            // keeps one entry per link. The caller must save the user to persist an addition.
            var userPerson = user.Persons.Elements.FirstOrDefault(a => a.GetLink() == person.GetLink()) ?? new PersonLiked(_personBaseFactory.Create(person));

            if (user.Persons.Elements.TrueForAll(a => a.GetLink() != userPerson.GetLink()))
            {
                user.Persons.Elements.Add(userPerson);
            }

            return userPerson;
        }
    }
}
