/*
 * Returns the response for one activity of a user, found by id among that user's own activities
 * and built through the inherited batch method GetLocalActivityDatas.
 */
using Common.Exceptions;
using Common.SharedObject.Conversations;
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Core.Activities.Models;
using Common.Datas.CollectionFactories.Activities;
using Evrifen.Service.Utilities;

namespace Common.Core.Activities.Builders
{
    public class UserActivityBuilder : ActivitiesBuilder, IUserActivityBuilder
    {
        #region Methods

        public UserActivityBuilder(NLog.ILogger logger): base(logger)
        {
        }


        public ActivityResponse GetActivityResponse(string userid, string activityId)
        {
            if (Utility.IsNullOrEmpty(userid))
            {
                throw new ArgumentNullException(nameof(userid));
            }

            var user = this.UserProvider.GetUserByIdentifier(userid);

            if (user == null)
            {
                throw new UserNotExistException(userid);
            }

            // SingleOrDefault throws if two of the user's activities share the id, and finding
            // none raises ActivityNotExistException.
            var activity = user.Activities.SingleOrDefault(a => a.Id == activityId);
            if (activity == null)
            {
                throw new ActivityNotExistException(activityId, userid);
            }

            // The single activity is wrapped in a list so that it goes through the shared batch
            // path. An empty result from that path makes this method return null.
            var activityResponses = GetLocalActivityDatas(new List<ActivityData>() { activity });
            return activityResponses.SingleOrDefault();
        }
        #endregion
    }
}
