/*
 * Holds the PersonBase list from PersonBaseFactory.GetPersonsBase in one shared instance and
 * searches it by name in memory. Instance refreshes the same way the movie cache does. Under a
 * static lock it counts the person collection and rebuilds the list when none exists, when the
 * count has changed or when the load is more than ten minutes old. Callers get the list as it was
 * at load time, so persons added since then only appear after a rebuild.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Datas;
using Common.SharedObject.PersonBases;
using Common.SharedObject.Persons;
using MongoDB.Driver;

namespace Common.Repository
{
    /// <summary>
    /// The persons of the database (id, name, link, photo and counts) kept in memory, loaded again when the collection's count changed or after the lifetime
    /// </summary>
    public class PersonBaseEntitiesCache : List<PersonBase>
    {
        private static readonly object Lock = new object();
        private static readonly TimeSpan LifeTime = TimeSpan.FromMinutes(10);
        private static PersonBaseEntitiesCache _instance;

        private readonly DateTime _loadDate;
        private readonly long _documentsCount;

        private PersonBaseEntitiesCache(long documentsCount)
            : base(MongoContext.Instance.PersonBaseFactory.GetPersonsBase())
        {
            _loadDate = DateTime.Now;
            _documentsCount = documentsCount;
        }

        public static PersonBaseEntitiesCache Instance
        {
            get
            {
                lock (Lock)
                {
                    var documentsCount = MongoContext.Instance.PersonBaseFactory.GetCollection().CountDocuments(FilterDefinition<Person>.Empty);
                    if (_instance == null || _instance._documentsCount != documentsCount || DateTime.Now - _instance._loadDate > LifeTime)
                    {
                        _instance = new PersonBaseEntitiesCache(documentsCount);
                    }
                    return _instance;
                }
            }
        }

        public List<PersonBase> GetPersonsbyName(string name)
        {
            // A blank or whitespace name returns an empty list rather than every person.
            if (string.IsNullOrWhiteSpace(name))
                return new List<PersonBase>();

            // Matching is a lowercase substring test against the trimmed term. For example, "  ANN
            // " becomes "ann" and matches the FullName "Joanna" but not "Jo An"; persons with no
            // FullName never match.
            var term = name.ToLower().Trim();
            return this.Where(a => !string.IsNullOrEmpty(a.FullName) && a.FullName.ToLower().Contains(term)).ToList();
        }
    }
}
