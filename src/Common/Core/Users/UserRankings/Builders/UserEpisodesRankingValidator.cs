/*
 * Checks a user's ranking of episodes from one season, and fills its display fields from stored
 * data. The series comes from the series provider, and the season and episodes are matched inside
 * that series. Found values are written back onto the ranking and its items. Failures add text to
 * Message and return false.
 */
using System;
using System.Linq;
using Common.Providers;
using Common.SharedObject.ESeries;
using Evrifen.Service.Utilities;
using Unity;
using Common.Core.Users.UserRankings.Validators;


namespace Common.Core.Users.UserRankings.Builders
{
  public class UserEpisodesRankingValidator : UserRankingValidator
  {
    public override bool Validate(UserRanking userRanking)
    {
      if (userRanking == null)
        throw new ArgumentNullException(nameof(userRanking));

      // The Type flag and the runtime class must both match before the cast. Otherwise the method
      // returns false with no message.
      var result = userRanking.Type == UserRankingType.Episodes && userRanking is UserEpisodesRanking;

      if (!result)
        return false;

      var ranking = (UserEpisodesRanking)userRanking;

      var series = Container.Resolve<Providers._Series.ISeriesProvider>().GetSeriesId(ranking.SeriesId);

      if (series == null)
      {
        Message += $"{ranking.SeriesId} isn't series valid";

        return false;
      }

      // Series fields are written only after the lookup succeeds. Season fields are written the
      // same way below.
      ranking.SeriesId = series.Id;
      ranking.SeriesName = series.Name;

      var season = series.Seasons.FirstOrDefault(a => a.Id == ranking.SeasonId);

      if (season == null)
      {
        Message += $"{ranking.SeasonId} isn't valid season";

        return false;
      }

      ranking.SeasonId = season.Id;
      ranking.SeasonPosition = season.Position;
      ranking.SeasonPhoto = season.Photo;

      // Every item is processed, even after a failure. A missing episode sets result to false and
      // skips to the next item. A found episode copies its name, first photo and position onto the
      // item.
      ranking.Items.ForEach(item =>
      {
        var episode = season.Episodes.FirstOrDefault(a => a.Id == item.EpisodeId);

        if (episode == null)

        {
          Message += $"{item.EpisodeId} isn't valid episode";

          result = false;
          return;
        }

        item.EpisodeId = episode.Id;
        item.EpisodeName = episode.Name;
        // An episode with no photos leaves EpisodePhoto null.
        item.EpisodePhoto = episode.Photos.FirstOrDefault()?.Image;
        item.EpisodePosition = episode.Position;

        result &= season.Episodes.Any(a => a.Id == item.EpisodeId);

        if (!result)
          Message += $"{item.EpisodeId} isn't episode for season {ranking.SeasonId}; ";
      });

      // With an empty Items list, the result is true as soon as the series and season are found.
      return result;
    }
  }
}
