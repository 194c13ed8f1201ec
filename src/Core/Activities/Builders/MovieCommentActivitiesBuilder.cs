/*
 * Lists one user's comment activities on a single movie, one page at a time. GetActivities looks
 * up the user and keeps activities whose type is a direct movie-comment type and whose MovieId
 * matches. It then pages them and hands them to GetLocalActivityDatas for conversion.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Core.Activities.Models;
using Evrifen.Service.Utilities;
using NLog;

namespace Common.Core.Activities.Builders
{
    public class MovieCommentActivitiesBuilder : ActivitiesBuilder, IMovieCommentActivitiesBuilder
    {
        public MovieCommentActivitiesBuilder(ILogger logger) : base(logger)
        {
        }
        #region Overrides

        public List<ActivityResponse> GetActivities(string userid, string movieId, int start, int offset)
        {
            if (userid.IsNullOrEmpty())
                throw new ArgumentNullException("userid");

            Common.SharedObject.Conversations.UserConversations userData;
            if ((userData = UserProvider.GetUserByIdentifier(userid)) == null)
                throw new ArgumentNullException(string.Format("user with id {0} does londer exist", userid));

            var types = ActivitiesTypesProvider.GetMovieDirectCommentTypes();
            // start counts matches skipped and offset counts matches kept, both applied after the
            // two filters. With start 10 and offset 5 it returns the eleventh to fifteenth
            // matches, or fewer if the list runs out.
            var activities =
                userData.Activities.Where(a => types.Contains(a.Type))
                    .Where(a => a is Datas.CollectionFactories.Activities.IExtrableMovie && ((Datas.CollectionFactories.Activities.IExtrableMovie) a).MovieId == movieId).Skip(start).Take(offset)
                    .ToList();
            return GetLocalActivityDatas(activities);
        }

        #endregion

    }
}
