/*
 * Removes a user's activity for writing a critic on a series once that critic is gone from the
 * series. Delete finds the activity by id and loads the series through the ISeriesProvider
 * resolved from Container. It throws SeriesNotExistException if the series is missing. There is no
 * season or episode level here.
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

    public class CriticOnSeriesActivityDeletor : ActivityDeletor, IUserActivityDeletor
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

            var CriticOnSeriesActivity = activity as CriticOnSeriesData;
            if (CriticOnSeriesActivity == null)
            {
                throw new InvalidCastException($"{nameof(activity)}");
            }

            var series = Container.Resolve<ISeriesProvider>().GetSeriesId(CriticOnSeriesActivity.SeriesId);
            if (series == null)
            {
                throw new SeriesNotExistException(CriticOnSeriesActivity.SeriesId);
            }

            // A null Critics list is treated like a deleted critic, so the activity is removed and
            // true is returned.
            var critic = series.Critics?.Find(a => a.Id == CriticOnSeriesActivity.CriticId);
            if (critic != null)
            {
                return false;
            }

            user.Activities.RemoveAll(a => a.Id == CriticOnSeriesActivity.Id);
            return true;
        }
    }
}
