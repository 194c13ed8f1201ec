/*
 * Prepares a UserRanking for saving. The first call gives it a new MongoDB ObjectId and a creation
 * date, and every call refreshes its update time.
 */
namespace Common.Core.Users.UserRankings
{
    using System;
    using Evrifen.Service.Utilities;
    using MongoDB.Bson;

    public class UserRankingFactory : IUserRankingFactory
    {
        public void Complete(UserRanking data)
        {
            if (data == null)
            {
                throw new ArgumentNullException("data");
            }

            // Only a ranking without an id counts as new, so Date is set once and later calls
            // leave it unchanged.
            if (data.Id.IsNullOrEmpty())
            {
                data.Id = ObjectId.GenerateNewId().ToString();
                data.Date = DateTime.Now;
            }

            // Runs on every call, new or existing, using local time (DateTime.Now).
            data.UpdatedDate = DateTime.Now;
        }
    }
}
