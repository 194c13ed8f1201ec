/*
 * Binds the UserPost model to its MongoDB collection through the CollectionFactory base and adds
 * no members.
 */
using Common.Core.Users.UserPosts.Models;
using MongoDB.Driver;

namespace Common.Datas.CollectionFactories.Users
{
    public class UserPostCollectionFactory : CollectionFactory<UserPost>
    {
        public UserPostCollectionFactory(MongoDatabaseBase db, string collectionName) : base(db, collectionName)
        {
        }
    }
}
