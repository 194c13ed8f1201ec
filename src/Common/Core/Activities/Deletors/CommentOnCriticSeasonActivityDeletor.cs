/*
 * Decides whether a user's record of commenting on a season critic can be dropped from
 * user.Activities, and drops it when it can. Delete finds the activity by id, then walks series,
 * season, critic and comment using the ISeriesProvider resolved from Container. It removes the
 * activity only once the critic or the comment it points at is gone. A missing series or season
 * throws an exception instead of setting the return value.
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

    public class CommentOnCriticSeasonActivityDeletor : ActivityDeletor, IUserActivityDeletor
    {
        /// <summary>
        /// True means the activity was removed. False means either no activity matched activityId
        /// or the recorded comment still exists.
        /// </summary>
        public bool Delete(UserConversations user, string activityId)
        {
            if (user == null)
            {
                throw new ArgumentNullException(nameof(user));
            }

            // A null Activities list falls through to the not-found return, so the later RemoveAll
            // calls never get a null list.
            var activity = user.Activities?.FirstOrDefault(a => a.Id == activityId);
            if (activity == null)
            {
                return false;
            }

            var CommentOnCriticSeasonActivity = activity as CommentOnCriticSeasonData;
            if (CommentOnCriticSeasonActivity == null)
            {
                // An id that belongs to another activity kind is treated as a caller error, not as
                // not-found.
                throw new InvalidCastException($"{nameof(activity)}");
            }

            var series = Container.Resolve<ISeriesProvider>().GetSeriesId(CommentOnCriticSeasonActivity.SeriesId);
            if (series == null)
            {
                throw new SeriesNotExistException(CommentOnCriticSeasonActivity.SeriesId);
            }

            var season = series.Seasons?.FirstOrDefault(a => a.Id == CommentOnCriticSeasonActivity.SeasonId);
            if (season == null)
            {
                throw new SeasonNotExistException(CommentOnCriticSeasonActivity.SeriesId, CommentOnCriticSeasonActivity.SeasonId);
            }

            // A deleted critic takes its comments with it, so the activity is stale and goes
            // without any check of comments. For example, if critic c7 is gone, activity a1
            // pointing at c7 is removed and true is returned.
            var critic = season.Critics?.Find(a => a.Id == CommentOnCriticSeasonActivity.CriticId);
            if (critic == null)
            {
                user.Activities.RemoveAll(a => a.Id == CommentOnCriticSeasonActivity.Id);
                return true;
            }

            var comment = critic.Comments?.FirstOrDefault(a => a.Id == CommentOnCriticSeasonActivity.CommentId);
            if (comment != null)
            {
                return false;
            }

            // RemoveAll drops every entry sharing this Id, not just the one found above.
            user.Activities.RemoveAll(a => a.Id == CommentOnCriticSeasonActivity.Id);
            return true;
        }
    }
}
