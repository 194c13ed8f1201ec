/*
 * Removes a user's record of writing a critic on an episode, but only after that critic has been
 * deleted from the episode. Delete locates the activity in user.Activities by id, then walks
 * series, season and episode using the ISeriesProvider resolved from Container. It throws
 * SeriesNotExistException, SeasonNotExistException or EpisodeNotExistException when a level is
 * missing. The return value tells whether the activity was removed.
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

    public class CriticOnEpisodeActivityDeletor : ActivityDeletor, IUserActivityDeletor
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

            // The activity must be CriticOnEpisodeData. Another kind under this id raises
            // InvalidCastException instead of returning false.
            var CriticOnEpisodeActivity = activity as CriticOnEpisodeData;
            if (CriticOnEpisodeActivity == null)
            {
                throw new InvalidCastException($"{nameof(activity)}");
            }

            var series = Container.Resolve<ISeriesProvider>().GetSeriesId(CriticOnEpisodeActivity.SeriesId);
            if (series == null)
            {
                throw new SeriesNotExistException(CriticOnEpisodeActivity.SeriesId);
            }

            var season = series.Seasons?.FirstOrDefault(a => a.Id == CriticOnEpisodeActivity.SeasonId);
            if (season == null)
            {
                throw new SeasonNotExistException(CriticOnEpisodeActivity.SeriesId, CriticOnEpisodeActivity.SeasonId);
            }

            var episode = season.Episodes?.FirstOrDefault(a => a.Id == CriticOnEpisodeActivity.EpisodeId);
            if (episode == null)
            {
                throw new EpisodeNotExistException(CriticOnEpisodeActivity.SeriesId, CriticOnEpisodeActivity.SeasonId, CriticOnEpisodeActivity.EpisodeId);
            }

            // A critic that is still present means the activity still describes real content, so
            // it is kept and false is returned. A null Critics list counts as the critic being
            // gone.
            var critic = episode.Critics?.Find(a => a.Id == CriticOnEpisodeActivity.CriticId);
            if (critic != null)
            {
                return false;
            }

            // Every activity with this Id is removed, duplicates included.
            user.Activities.RemoveAll(a => a.Id == CriticOnEpisodeActivity.Id);
            return true;
        }
    }
}
