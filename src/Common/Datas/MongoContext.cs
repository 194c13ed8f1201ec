/*
 * Holds the single process-wide database access point. The static constructor sets how Guids are
 * stored and registers a class map convention before any mapping happens. The lazily created
 * instance opens one client from application settings and creates a factory for each collection.
 * Callers reach every collection through Instance, so the settings are read only on first access.
 */
using System;
using System.Configuration;
using Common.Datas.CollectionFactories._Series;
using Common.Datas.CollectionFactories.Activities;
using Common.Datas.CollectionFactories.Cinemas;
using Common.Datas.CollectionFactories._News;
using Common.Datas.CollectionFactories.Persons;
using Common.Datas.CollectionFactories.Questions;
using Common.Datas.CollectionFactories.Searches;
using Common.Datas.CollectionFactories.Users;
using MongoDB.Bson;
using MongoDB.Bson.Serialization;
using MongoDB.Bson.Serialization.Conventions;
using MongoDB.Bson.Serialization.Serializers;
using MongoDB.Driver;

namespace Common.Datas
{
    /// <summary>
    /// The database of the site: one collection factory a collection, connected through the settings mongo-connection-string and mongo-database
    /// </summary>
    public class MongoContext
    {
        /// <summary>
        /// Guards the lazy creation in Instance so that concurrent first accesses build only one
        /// context.
        /// </summary>
        private static readonly object Lock = new object();
        private static MongoContext _instance;

        static MongoContext()
        {
#pragma warning disable 618
            BsonDefaults.GuidRepresentationMode = GuidRepresentationMode.V3;
#pragma warning restore 618
            BsonSerializer.RegisterSerializer(new GuidSerializer(GuidRepresentation.Standard));

            // the activities and notifications are built from their parent only: a stored one is made from an empty parent, then filled
            ConventionRegistry.Register("parent creator", new ConventionPack
            {
                new DelegateClassMapConvention("parent creator", map =>
                {
                    var type = map.ClassType;
                    // Only a concrete class with no public parameterless constructor but a public
                    // constructor taking its base type gets this creator. For such a class C
                    // deriving from B, a document is read by building new C(new B()) and then
                    // setting its members.
                    if (type.IsAbstract || type.GetConstructor(Type.EmptyTypes) != null || type.GetConstructor(new[] { type.BaseType }) == null)
                        return;

                    // The base type needs a public parameterless constructor, otherwise this
                    // creator throws when a document of that class is read.
                    map.SetCreator(() => Activator.CreateInstance(type, Activator.CreateInstance(type.BaseType)));
                })
            }, type => true);
        }

        private MongoContext()
        {
            var client = new MongoClient(ConfigurationManager.AppSettings["mongo-connection-string"]);
            // The cast to MongoDatabaseBase, which every factory takes, throws
            // InvalidCastException if the driver returns another IMongoDatabase implementation.
            var db = (MongoDatabaseBase)client.GetDatabase(ConfigurationManager.AppSettings["mongo-database"]);

            Activities = new ActivityCollectionFactory(db, "Activities");
            CinemaFactory = new CinemaCollectionFactory(db, "Cinemas");
            UserConversationFactory = new UserConversationsCollectionFactory(db, "UserConversations");
            PersonFactory = new PersonCollectionFactory(db, "Persons");
            // This factory and PersonFactory both use the Persons collection, so they read and
            // write the same documents through two factory types.
            PersonBaseFactory = new PersonBaseCollectionFactory(db, "Persons");
            SeriesFactory = new SeriesCollectionFactory(db, "Series");
            SearchedEntities = new SearchedEntityCollectionFactory(db, "SearchedEntities");
            NewsCollectionFactory = new NewsCollectionFactory(db, "News");
            WebsiteVisitors = new WebsiteVisitorCollectionFactory(db, "WebsiteVisitors");
            UserRankings = new UserRankingCollectionFactory(db, "UserRankings");
            UserPosts = new UserPostCollectionFactory(db, "UserPosts");
            ProjectedMovies = new ProjectedMoviesCollectionFactory(db, "ProjectedMovies");
            ActiveEntities = new ActiveEntityCollectionFactory(db, "ActiveEntities");
            UserTracking = new UserTrackingCollectionFactory(db, "UserTracking");
            SeriesClassification = new SeriesClassificationCollectionFactory(db, "SeriesClassification");
            QuestionTagMoviesCollectionFactory = new QuestionTagMoviesCollectionFactory(db, "QuestionTagMovies");
        }

        public static MongoContext Instance
        {
            get
            {
                lock (Lock)
                {
                    // Every read takes the lock, not only the first, and once set the instance is
                    // never replaced.
                    return _instance ?? (_instance = new MongoContext());
                }
            }
        }

        public ActivityCollectionFactory Activities { get; }
        public CinemaCollectionFactory CinemaFactory { get; }
        public UserConversationsCollectionFactory UserConversationFactory { get; }
        public PersonCollectionFactory PersonFactory { get; }
        public PersonBaseCollectionFactory PersonBaseFactory { get; }
        public SeriesCollectionFactory SeriesFactory { get; }
        public SearchedEntityCollectionFactory SearchedEntities { get; }
        public NewsCollectionFactory NewsCollectionFactory { get; }
        public WebsiteVisitorCollectionFactory WebsiteVisitors { get; }
        public UserRankingCollectionFactory UserRankings { get; }
        public UserPostCollectionFactory UserPosts { get; }
        public ProjectedMoviesCollectionFactory ProjectedMovies { get; }
        public ActiveEntityCollectionFactory ActiveEntities { get; }
        public UserTrackingCollectionFactory UserTracking { get; }
        public SeriesClassificationCollectionFactory SeriesClassification { get; }
        public QuestionTagMoviesCollectionFactory QuestionTagMoviesCollectionFactory { get; }
    }
}
