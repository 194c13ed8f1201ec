/*
 * Looks up user rankings in MongoDB, either by a single id or by a set of ids.
 */
using Common.Core.Users;
using Common.Core.Users.UserRankings;
using Common.Datas;
using Evrifen.Service.Utilities;
using System;
using System.Collections.Generic;
using System.Linq;
using MongoDB.Driver;
using MongoDB.Driver.Linq;

namespace Common.Providers.Users
{
    public class UserRankingsProvider : IUserRankingsProvider
    {
        public UserRanking GetUserRanking(string rankingId)
        {
            // A null or empty id is rejected before any query runs.
            if (Utility.IsNullOrEmpty(rankingId))
                throw new ArgumentNullException(nameof(rankingId));

            return MongoContext.Instance.UserRankings.GetCollectionQuery().SingleOrDefault(a =>
                a.Id == rankingId);
        }

        public List<UserRanking> GetUserRankings(IEnumerable<string> rankingIds)
        {
            // Null input returns an empty list; repeated ids still yield each matching ranking
            // only once.
            if (rankingIds == null)
                return new List<UserRanking>();
            return
                MongoContext.Instance.UserRankings.GetCollectionQuery().Where(a => rankingIds.Contains(a.Id))
                    .ToList();
        }
    }

}
