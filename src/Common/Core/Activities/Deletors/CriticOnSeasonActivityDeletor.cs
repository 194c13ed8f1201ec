/*
 * Removes a user's activity for writing a critic on a season once that critic has been deleted.
 * Delete finds the activity by id and resolves ISeriesProvider from Container to load the series,
 * then finds the season and the critic. A missing series or season throws, while a missing
 * activity only returns false.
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

    public class CriticOnSeasonActivityDeletor : ActivityDeletor, IUserActivityDeletor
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

            var CriticOnSeasonActivity = activity as CriticOnSeasonData;
            if (CriticOnSeasonActivity == null)
            {
                throw new InvalidCastException($"{nameof(activity)}");
            }

            var series = Container.Resolve<ISeriesProvider>().GetSeriesId(CriticOnSeasonActivity.SeriesId);
            if (series == null)
            {
                throw new SeriesNotExistException(CriticOnSeasonActivity.SeriesId);
            }

            var season = series.Seasons?.FirstOrDefault(a => a.Id == CriticOnSeasonActivity.SeasonId);
            if (season == null)
            {
                throw new SeasonNotExistException(CriticOnSeasonActivity.SeriesId, CriticOnSeasonActivity.SeasonId);
            }

            // The activity is kept while the critic exists. For example, if critic c3 is still in
            // season.Critics, the call returns false and leaves the activity; once c3 is removed,
            // the next call returns true.
            var critic = season.Critics?.Find(a => a.Id == CriticOnSeasonActivity.CriticId);
            if (critic != null)
            {
                return false;
            }

            user.Activities.RemoveAll(a => a.Id == CriticOnSeasonActivity.Id);
            return true;
        }
    }
}
