/*
 * Removes a user's activity for liking a season critic once the critic is deleted or the liker no
 * longer appears among its likes. Delete locates the activity by id and loads the series through
 * the ISeriesProvider resolved from Container, then the season. It throws SeriesNotExistException
 * or SeasonNotExistException if either is missing. It returns whether the activity was removed.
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

    public class LikeOnCriticSeasonActivityDeletor : ActivityDeletor, IUserActivityDeletor
    {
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

            // Any other activity kind under this id raises InvalidCastException rather than
            // returning false.
            var LikeOnCriticSeasonActivity = activity as LikeOnCriticSeasonData;
            if (LikeOnCriticSeasonActivity == null)
            {
                throw new InvalidCastException($"{nameof(activity)}");
            }

            var series = Container.Resolve<ISeriesProvider>().GetSeriesId(LikeOnCriticSeasonActivity.SeriesId);
            if (series == null)
            {
                throw new SeriesNotExistException(LikeOnCriticSeasonActivity.SeriesId);
            }

            var season = series.Seasons?.FirstOrDefault(a => a.Id == LikeOnCriticSeasonActivity.SeasonId);
            if (season == null)
            {
                throw new SeasonNotExistException(LikeOnCriticSeasonActivity.SeriesId, LikeOnCriticSeasonActivity.SeasonId);
            }

            var critic = season.Critics?.Find(a => a.Id == LikeOnCriticSeasonActivity.CriticId);
            if (critic == null)
            {
                user.Activities.RemoveAll(a => a.Id == LikeOnCriticSeasonActivity.Id);
                return true;
            }

            // The like is matched on Liker, so the activity stays while that liker still has a
            // like on the critic. A null Likes list counts as no like and leads to removal.
            var like = critic.Likes?.FirstOrDefault(a => a.Liker == LikeOnCriticSeasonActivity.Liker);
            if (like != null)
            {
                return false;
            }

            user.Activities.RemoveAll(a => a.Id == LikeOnCriticSeasonActivity.Id);
            return true;
        }
    }
}
