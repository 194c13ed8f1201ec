/*
 * Builds the response for a like on a user ranking, in the same shape as the user post builder.
 * The ranking, the liker and the user named by UserId come through the base class's bulk loaders.
 * The ranking is returned as loaded next to the reduced users. Each missing entity throws a plain
 * Exception with its id; if the ranking's likes hold no entry from the liker, the error is logged
 * and null is returned.
 */
using Common.Core.Activities.Reducers;
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Core.Activities.BulkLoaders;
using Common.Core.Activities.Models;
using Common.Datas.CollectionFactories.Activities;
using Common.SharedObject.Conversations;
using NLog;

namespace Common.Core.Activities.Builders
{
    public class LikeOnUserRankingResponseBuilder : ActivityResponseBuilder
    {
        public LikeOnUserRankingResponseBuilder(ILogger logger, ActivityData activity, ICollection<IEnititiesBulkLoader> loaders)
            : base(logger, activity, loaders)
        {
        }

        #region public method

        public override ActivityResponse CreateActivityResponse()
        {
            CheckArgumentNullException();

            var localActivity = ActivityData as LikeOnUserRankingData;

            if (localActivity == null)
            {
                throw new InvalidCastException("ActivityData");
            }

            var userRankingLoader = GetUserRankingLoader();
            var userLoader = GetUserLoader();
            // The cast to the UserRanking model makes an item of another type null, so it throws
            // below just like a missing id.
            var userRanking = userRankingLoader.GetEntityItem(localActivity.UserRankingId) as Users.UserRankings.UserRanking;

            if (userRanking == null)
            {
                throw new Exception(string.Format("userRanking with {0} does longer exist", localActivity.UserRankingId));
            }

            var liker = userLoader.GetEntityItem(localActivity.LikerId) as UserConversations;

            if (liker == null)
            {
                throw new Exception(string.Format("user with {0} does longer exist", localActivity.LikerId));
            }

            var user = userLoader.GetEntityItem(localActivity.UserId) as UserConversations;

            if (user == null)
            {
                throw new Exception(string.Format("user with {0} does longer exist", localActivity.UserId));
            }

            // A null Likes list and a missing liker both give null here; the first match wins if
            // the same liker appears more than once.
            var like = userRanking.Likes?.FirstOrDefault(a => a.Liker == localActivity.LikerId);

            if (like != null)
            {
                return new LikeOnUserRankingResponse(ActivityResponseFactory.Create(localActivity))
                {
                    UserRanking = userRanking,
                    Liker = liker.GetUser(),
                    Like = like,
                    User = user.GetUser()
                };
            }

            Logger.Error(string.Format("activity with {0} but related like does longer exist", localActivity.LikerId));

            return null;
        }

        #endregion
    }
}
