/*
 * Builds the feed response for an activity in which a user published a ranking. It casts the
 * activity to its ranking form, loads the ranking and the user through the base class's loaders,
 * and throws if either is missing. It then returns the ranking as loaded, together with a reduced
 * view of the user.
 */
using Common.Core.Activities.BulkLoaders;
using Common.Core.Users.UserRankings;
using Common.Datas.CollectionFactories.Activities;
using Common.SharedObject.Conversations;
using System;
using System.Collections.Generic;
using Common.Core.Activities.Models;

namespace Common.Core.Activities.Builders
{
    public class UserRankingResponseBuilder : ActivityResponseBuilder
    {
        #region Methods

        public UserRankingResponseBuilder(NLog.ILogger logger, ActivityData activity, ICollection<IEnititiesBulkLoader> loaders) : base(logger, activity, loaders)
        {
        }

        public override ActivityResponse CreateActivityResponse()
        {
            this.CheckArgumentNullException();

            // Activity data of any other kind becomes null here and is rejected just below.
            var localActivity = this.ActivityData as UserRankingData;
            if (localActivity == null)
            {
                throw new InvalidCastException("ActivityData");
            }

            var userRankingLoader = this.GetUserRankingLoader();
            var userLoader = this.GetUserLoader();

            // The as-cast makes a missing id and an entity of another type end in the same
            // exception.
            var userRanking = userRankingLoader.GetEntityItem(localActivity.UserRankingId) as UserRanking;
            if (userRanking == null)
            {
                throw new Exception($"userRanking with {localActivity.UserRankingId} does longer exist");
            }

            var user = userLoader.GetEntityItem(localActivity.UserId) as UserConversations;

            if (user == null)
            {
                throw new Exception($"user with {localActivity.UserId} does longer exist");
            }

            // The base response fields come from the shared factory applied to the activity; only
            // the ranking and the reduced user are added.
            var response = new UserRankingResponse(this.ActivityResponseFactory.Create(localActivity))
            {
                UserRanking = userRanking,
                User = UserDataReducer.GetUser(user),
            };
            return response;
        }
        #endregion
    }
    
}
