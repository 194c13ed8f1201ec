/*
 * Binds the generic collection operations to tag questions on movies, adding no queries of its
 * own.
 */
using Common.SharedObject.Questions;
using MongoDB.Driver;

namespace Common.Datas.CollectionFactories.Questions
{
    public class QuestionTagMoviesCollectionFactory : CollectionFactory<QuestionOnTagMovies>
    {
        public QuestionTagMoviesCollectionFactory(MongoDatabaseBase db, string collectionName) : base(db, collectionName)
        {
        }
    }
}
