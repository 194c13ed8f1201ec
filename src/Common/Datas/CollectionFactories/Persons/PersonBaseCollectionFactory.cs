/*
 * Builds lightweight person summaries from a raw BSON view of the collection rather than from full
 * typed documents. Each query projects only the fields it needs and blocks until the whole cursor
 * is in memory. Each document is then mapped on its own inside a try block, so a document that
 * cannot be read is logged and left out instead of aborting the whole list.
 */
using System;
using System.Collections.Generic;
using Common.SharedObject.PersonBases;
using MongoDB.Bson;
using MongoDB.Driver;
using Evrifen.Teamcity.Loggers;
using NLog;

namespace Common.Datas.CollectionFactories.Persons
{
    public class PersonBaseCollectionFactory : CollectionFactory<SharedObject.Persons.Person>
    {
        /// <summary>
        /// Shared by both readers; each per-document failure is written here as the full exception
        /// text.
        /// </summary>
        private static readonly IProviderLogger Logger = new TeamcityLogger(LogManager.GetCurrentClassLogger());

        public PersonBaseCollectionFactory(MongoDatabaseBase db, string collectionName)
            : base(db, collectionName)
        {
               
        }

        public List<PersonBase> GetPersonsBase()
        {
            var persons = new List<PersonBase>();

            // An empty filter matches every document, so the result size grows with the
            // collection.
            var documents = Db.GetCollection<BsonDocument>(CollectionName)
               .Find(new BsonDocument()).Project(Builders<BsonDocument>.Projection.
               Include("_id").Include("FullName").Include("Link").Include("Photo").Include("FilmographyCount").
                Include("PhotosCount").Include("VideosCount")).ToListAsync();
            documents.Wait();
            documents.Result.ForEach(item =>
            {
                try
                {
                    var person = new PersonBase()
                    {
                        Id = item["_id"].AsObjectId.ToString(),
                        FullName = item["FullName"].GetType() == typeof(BsonNull) ? string.Empty : item["FullName"].AsString,
                        Photo = item["Photo"].GetType() == typeof(BsonNull) ? string.Empty : item["Photo"].AsString,
                        Link = item["Link"].GetType() == typeof(BsonNull) ? string.Empty : item["Link"].AsString,
                        FilmsCount = item.Contains("FilmographyCount") && item["FilmographyCount"].GetType() != typeof(BsonNull) ? item["FilmographyCount"].AsInt32 : 0,
                        PhotosCount = item.Contains("PhotosCount") && item["PhotosCount"].GetType() != typeof(BsonNull) ? item["PhotosCount"].AsInt32 : 0,
                        VideosCount = item.Contains("VideosCount") && item["VideosCount"].GetType() != typeof(BsonNull) ? item["VideosCount"].AsInt32 : 0,
                    };

                    persons.Add(person);
                }
                catch (Exception ex)
                {
                    // The failing document is skipped; the caller gets a shorter list with no
                    // signal besides this log entry.
                    Logger.Error(ex.ToString());
                }
            });
            return persons;
        }

        public List<PersonBase> GetPersonWithNames()
        {
            var persons = new List<PersonBase>();

            // Same pattern as GetPersonsBase but projects only id and name, so counts, photo and
            // link stay at their defaults.
            var documents = Db.GetCollection<BsonDocument>(CollectionName)
               .Find(new BsonDocument()).Project(Builders<BsonDocument>.Projection.
               Include("_id").Include("FullName")).ToListAsync();
            documents.Wait();
            documents.Result.ForEach(item =>
            {
                try
                {
                    var person = new PersonBase()
                    {
                        Id = item["_id"].AsObjectId.ToString(),
                        FullName = item["FullName"].GetType() == typeof(BsonNull) ? string.Empty : item["FullName"].AsString,
                    };

                    persons.Add(person);
                }
                catch (Exception ex)
                {
                    Logger.Error(ex.ToString());
                }
            });
            return persons;
        }
    }
}
