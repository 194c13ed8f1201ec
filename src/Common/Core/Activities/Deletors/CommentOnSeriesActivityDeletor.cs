/*
 * Drops a user's comment-on-series activity when the series no longer holds that comment. Only the
 * series is resolved, so the only lookup that throws is a missing series. An absent activity or a
 * comment that still exists returns false; in every other case the activity is removed and true is
 * returned.
 */
using System;
using Common.Datas.CollectionFactories.Activities;
using Common.Exceptions;
using Common.SharedObject;
using Common.SharedObject.Conversations;
using System.Linq;
using Common.Providers;
using Common.Providers._Series;
using Unity;

namespace Common.Core.Activities.Deletors
{
    public class CommentOnSeriesActivityDeletor : ActivityDeletor, IUserActivityDeletor
    {
        public bool Delete(UserConversations user, string activityId)
        {
            if (user == null)
                throw new ArgumentNullException("user");

            var activity = user.Activities?.FirstOrDefault(a => a.Id == activityId);
            if (activity == null)
                return false;

            if (!(activity is CommentOnSeriesData CommentOnSeriesActivity))
                throw new InvalidCastException("activity");

            var series = Container.Resolve<ISeriesProvider>().GetSeriesId(CommentOnSeriesActivity.SeriesId);
            if (series == null)
            {
                throw new MovieNotExistException(CommentOnSeriesActivity.SeriesId);
            }

            // A null Comments list counts as no comment, so the activity is removed.
            var comment = series.Comments?.FirstOrDefault(a => a.Id == CommentOnSeriesActivity.CommentId);
            if (comment != null )
                return false;

            user.Activities.RemoveAll(a => a.Id == CommentOnSeriesActivity.Id);

            return true;
        }
    }
}
