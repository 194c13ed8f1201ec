/*
 * Drops a user's comment-on-season activity once its season comment no longer exists. Delete finds
 * the activity by id, checks that it is CommentOnSeasonData, then resolves the series and the
 * season; a missing series or season throws. It returns false when the activity is absent or the
 * comment still exists, and otherwise removes the activity and returns true.
 */
using System;
using Common.Datas.CollectionFactories.Activities;
using Common.Exceptions;
using Common.SharedObject;
using Common.SharedObject.Conversations;
using Common.SharedObject.ESeries;
using System.Linq;
using Common.Providers._Series;
using Unity;

namespace Common.Core.Activities.Deletors
{
    public class CommentOnSeasonActivityDeletor : ActivityDeletor, IUserActivityDeletor
    {
        public bool Delete(UserConversations user, string activityId)
        {
            if (user == null)
                throw new ArgumentNullException("user");

            var activity = user.Activities?.FirstOrDefault(a => a.Id == activityId);
            if (activity == null)
                return false;

            // Any other activity type under this id throws instead of returning false, and nothing
            // is removed.
            if (!(activity is CommentOnSeasonData CommentOnSeasonActivity))
                throw new InvalidCastException("activity");

            var series = Container.Resolve<ISeriesProvider>().GetSeriesId(CommentOnSeasonActivity.SeriesId);
            if (series == null)
            {
                throw new MovieNotExistException(CommentOnSeasonActivity.SeriesId);
            }

            var season = series.Seasons?.FirstOrDefault(a => a.Id == CommentOnSeasonActivity.SeasonId);
            if (season == null)
            {
                throw new SeasonNotExistException(CommentOnSeasonActivity.SeriesId, CommentOnSeasonActivity.SeasonId);
            }

            var comment = season.Comments?.FirstOrDefault(a => a.Id == CommentOnSeasonActivity.CommentId);
            if (comment != null)
                return false;

            user.Activities.RemoveAll(a => a.Id == CommentOnSeasonActivity.Id);
            return true;
        }
    }
}
