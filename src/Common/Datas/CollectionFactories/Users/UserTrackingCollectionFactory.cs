/*
 * Persists UserTracking documents keyed by Id. UpdateTracking stamps LastActivity, then either
 * inserts the document through Create when no document has that Id, or replaces the stored one.
 * Callers therefore need not know whether a record already exists.
 */
using System;
using System.Linq;
using Common.SharedObject;
using Evrifen.Service.Utilities;
using MongoDB.Driver;

namespace Common.Datas.CollectionFactories.Users
{
    public class UserTrackingCollectionFactory : CollectionFactory<UserTracking>
    {
        public UserTrackingCollectionFactory(MongoDatabaseBase db, string collectionName) : base(db, collectionName)
        {
        }

        public void Create(UserTracking user)
        {
            if(user == null)
                throw new ArgumentNullException("user");

            // An empty Id is rejected because later updates locate the document by Id.
            if(user.Id.IsNullOrEmpty())
                throw new Exception("user.id cannot be null");

            Add(user);
        }

        public void UpdateTracking(UserTracking user)
        {
            // Uses local DateTime.Now, and the stamp is set before the branch, so it applies on
            // the insert path too.
            user.LastActivity= DateTime.Now;
            if (GetUserById(user.Id) == null)
            {
                Create(user);
                return;
            }

            var userFilter = Builders<UserTracking>.Filter
                .Eq(s => s.Id, user.Id);

            Db.GetCollection<UserTracking>(CollectionName).ReplaceOneAsync(userFilter, user).Wait();
        }

        public UserTracking GetUserById(string userid)
        {
            return GetCollectionQuery().SingleOrDefault(a => a.Id == userid);
        }
    }
}
