/*
 * Inserts or updates a UserRanking in the UserRankings collection; once a ranking is stored, its
 * owner cannot change.
 */
using System;
using Common.Containers;
using Common.Core.Users.UserRankings;
using Common.Datas;
using Common.Providers.Users;
using Evrifen.Service.Utilities;
using Unity;

namespace Common.Updaters.Users
{
    public class UserRankingUpdater : IUserRankingUpdater
    {
        private readonly IUnityContainer _container;

        public UserRankingUpdater()
        {
            _container = UnityContainerCommon.GetContainer();
        }

        /// <summary>
        /// A null ranking or an empty Id throws before any lookup. If a stored copy is found by Id,
        /// it must have the same UserId as the incoming ranking; otherwise an exception names both
        /// ids and nothing is saved. When no stored copy exists, Add is used instead of Update.
        /// </summary>
        public void Update(UserRanking userRanking)
        {
            if (userRanking == null)
                throw new ArgumentNullException("userRanking");

            if (Utility.IsNullOrEmpty(userRanking.Id))
                throw new Exception("Cannot save activity with empty's id");

            var dbUserRanking = _container.Resolve<IUserRankingsProvider>()
                .GetUserRanking(userRanking.Id);

            if (dbUserRanking != null)
            {
                if (dbUserRanking.UserId != userRanking.UserId)
                    throw new Exception(string.Format(
                        "userid must not be changed. last userid {0} and new userid {1}",
                        dbUserRanking.UserId, userRanking.UserId));
                MongoContext.Instance.UserRankings.Update(userRanking);
            }
            else
            {
                MongoContext.Instance.UserRankings.Add(userRanking);
            }
        }
    }
}
