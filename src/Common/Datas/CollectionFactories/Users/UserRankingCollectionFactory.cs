/*
 * Binds the UserRanking model to its MongoDB collection through the CollectionFactory base and
 * adds no members.
 */
using Common.Core.Users.UserRankings;
using MongoDB.Driver;

namespace Common.Datas.CollectionFactories.Users
{
    public class UserRankingCollectionFactory : CollectionFactory<UserRanking>
    {
        public UserRankingCollectionFactory(MongoDatabaseBase db, string collectionName) : base(db, collectionName)
        {
        }
    }
}
