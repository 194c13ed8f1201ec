/*
 * Removes a user's activity for a comment on a series-level critic once the critic or that comment
 * no longer exists. Delete finds the activity by id in user.Activities and looks up the series
 * through the ISeriesProvider resolved from Container. It then finds the critic on the series and
 * the comment on the critic. A missing series throws SeriesNotExistException, and the activity is
 * kept while the comment is still there.
 */
namespace Common.Core.Activities.Deletors
{
    using System;
    using System.Linq;

    using Common.Datas.CollectionFactories.Activities;
    using Common.Exceptions;
    using Common.Providers._Series;
    using Common.SharedObject.Conversations;

    using Unity;

    public class CommentOnCriticSeriesActivityDeletor : ActivityDeletor, IUserActivityDeletor
    {
        /// <summary>
        /// True means the activity was removed. False means no activity matched activityId or the
        /// referenced comment still exists.
        /// </summary>
        public bool Delete(UserConversations user, string activityId)
        {
            if (user == null)
            {
                throw new ArgumentNullException(nameof(user));
            }

            var activity = user.Activities?.FirstOrDefault(a => a.Id == activityId);
            if (activity == null)
            {
                return false;
            }

            var CommentOnCriticSeriesActivity = activity as CommentOnCriticSeriesData;
            if (CommentOnCriticSeriesActivity == null)
            {
                throw new InvalidCastException($"{nameof(activity)}");
            }

            var series = Container.Resolve<ISeriesProvider>().GetSeriesId(CommentOnCriticSeriesActivity.SeriesId);
            if (series == null)
            {
                throw new SeriesNotExistException(CommentOnCriticSeriesActivity.SeriesId);
            }

            // No critic implies no comment, so the stale activity is removed straight away.
            var critic = series.Critics?.Find(a => a.Id == CommentOnCriticSeriesActivity.CriticId);
            if (critic == null)
            {
                user.Activities.RemoveAll(a => a.Id == CommentOnCriticSeriesActivity.Id);
                return true;
            }

            var comment = critic.Comments?.FirstOrDefault(a => a.Id == CommentOnCriticSeriesActivity.CommentId);
            if (comment != null)
            {
                return false;
            }

            user.Activities.RemoveAll(a => a.Id == CommentOnCriticSeriesActivity.Id);
            return true;
        }
    }
}
