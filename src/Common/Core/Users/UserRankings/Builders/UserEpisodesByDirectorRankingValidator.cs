/*
 * Checks a user's ranking of episodes from one season tied to one director, and fills its display
 * fields from stored data. The series is resolved through the series provider, and the season and
 * episodes through that series. The director is resolved through the persons provider. Each
 * successful lookup writes the stored ids, names, photos and positions back onto the ranking or
 * its items. Failures add text to Message and make the method return false.
 */
using System;
using System.Linq;
using Common.Providers;
using Common.SharedObject.ESeries;
using Common.SharedObject.PersonBases;
using Evrifen.Service.Utilities;
using Unity;
using Common.Core.Users.UserRankings.Validators;

namespace Common.Core.Users.UserRankings.Builders
{
  public class UserEpisodesByDirectorRankingValidator : UserRankingValidator
  {
    public override bool Validate(UserRanking userRanking)
    {
      if (userRanking == null)
        throw new ArgumentNullException(nameof(userRanking));

      // Both the Type flag and the runtime class must match before the cast below. Otherwise the
      // method returns false with no message.
      var result = userRanking.Type == UserRankingType.EpisodesByDirector && userRanking is UserEpisodesByDirectorRanking;

      if (!result)
        return false;

      var ranking = (UserEpisodesByDirectorRanking)userRanking;

      var series = Container.Resolve<Providers._Series.ISeriesProvider>().GetSeriesId(ranking.SeriesId);

      if (series == null)
      {
        Message += $"{ranking.SeriesId} isn't series valid";

        return false;
      }

      // These fields are only written after the series is found, so a failed series lookup leaves
      // the ranking as it was.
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

      // Every item is checked against the chosen season. A missing episode sets result to false
      // and moves to the next item. A found episode has its name, first photo (or null) and
      // position copied onto the item.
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
        item.EpisodePhoto = episode.Photos.FirstOrDefault()?.Image;
        item.EpisodePosition = episode.Position;

        result &= season.Episodes.Any(a => a.Id == item.EpisodeId);

        if (!result)
          Message += $"{item.EpisodeId} isn't episode for season {ranking.SeasonId}; ";
      });

      // A null director returns false without adding to Message.
      if (ranking.Director == null) return false;

      var person = Container.Resolve<Providers.Persons.IPersonsProvider>().GetPersonById(ranking.Director.Id);

      // The director is rebuilt from the stored person with only id, photo and full name.
      if (person != null)
        ranking.Director = new Director
        {
          Id = person.Id,
          Photo = person.Photo,
          FullName = person.FullName
        };

      // This combines with the item results, so a single bad episode still makes the whole ranking
      // fail.
      result &= person != null;

      if (!result)
        Message += $"{ranking.Director.Id} isn't person; ";

      return result;
    }
  }
}
