/*
 * Checks a user's tag-based episode ranking. The series must exist, each item's episode must
 * belong to the ranking's season, and the tag must pass the IsNullOrEmpty check. Nothing is
 * written back onto the ranking or its items. The result is reported only through Message and the
 * return value.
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
  public class UserEpisodesByTagRankingValidator : UserRankingValidator
  {
    public override bool Validate(UserRanking userRanking)
    {
      if (userRanking == null)
        throw new ArgumentNullException(nameof(userRanking));

      // A ranking whose Type or runtime class does not match is rejected with no message.
      var result = userRanking.Type == UserRankingType.EpisodesByTag && userRanking is UserEpisodesByTagRanking;

      if (!result)
        return false;

      var ranking = (UserEpisodesByTagRanking)userRanking;

      var serie = Container.Resolve<Providers._Series.ISeriesProvider>().GetSeriesId(ranking.SeriesId);

      if (serie == null)
      {
        Message += $"{ranking.SeriesId} isn't series valid";

        return false;
      }

      // The season is looked up inside the loop, once per item. With an empty Items list the
      // season is never checked, so only the series and the tag decide the result.
      ranking.Items.ForEach(item =>
      {
        var season = serie.Seasons.FirstOrDefault(a => a.Id == ranking.SeasonId);

        if (season == null)
        {
          Message += $"{ranking.SeasonId} isn't season valid";

          result = false;
          return;
        }

        result &= season.Episodes.Any(a => a.Id == item.EpisodeId);

        if (!result)
          Message += $"{item.EpisodeId} isn't episode for season {ranking.SeasonId}; ";
      });

      // The tag is tested after the loop, so it is still checked when an item has already failed.
      result &= !ranking.Tag.IsNullOrEmpty();

      if (!result)
        Message += "Tag isn't valid; ";

      return result;
    }
  }
}
