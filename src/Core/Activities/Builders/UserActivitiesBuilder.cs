/*
 * Returns one page of a user's activities as responses, newest first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Core.Activities.Models;
using Evrifen.Service.Utilities;
using NLog;

namespace Common.Core.Activities.Builders
{
    public class UserActivitiesBuilder : ActivitiesBuilder, IUserActivitiesBuilder
    {
        public UserActivitiesBuilder(ILogger logger) : base(logger)
        {
        }

        public List<ActivityResponse> GetActivityDatas(string userid, int start, int offset)
        {
            // A null or empty id throws before any user lookup.
            if (Utility.IsNullOrEmpty(userid))
            {
                throw new ArgumentNullException("userid");
            }
            var user = UserProvider.GetUserByIdentifier(userid);
            if (user == null)
            {
                throw new ArgumentNullException(string.Format("user with id {0} does londer exist", userid));
            }
            // Sorted by Date descending, then start items are skipped and offset items taken, so
            // offset acts as the page size: start 20 with offset 10 gives the 21st to 30th most
            // recent activities.
            return
                GetLocalActivityDatas(
                    user.Activities.OrderByDescending(a => a.Date).Skip(start).Take(offset).ToList());
        }
    }
}
