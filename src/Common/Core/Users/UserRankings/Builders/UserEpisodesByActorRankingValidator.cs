/*
 * Checks a user's ranking of episodes from one season tied to one actor, and fills its display
 * fields from stored data. The series comes from the series provider, the season and its episodes
 * come from that series, and the actor comes from the persons provider. Each successful lookup
 * writes the stored ids, names, photos and positions back onto the ranking or its items. Failures
 * add text to Message and make the method return false.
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
  public class UserEpisodesByActorRankingValidator : UserRankingValidator
  {
    public override bool Validate(UserRanking userRanking)
    {
      if (userRanking == null)
        throw new ArgumentNullException(nameof(userRanking));

      // Both the Type flag and the runtime class must agree. A ranking whose Type says
      // EpisodesByActor but whose class differs is rejected before the cast, with no message.
      var result = userRanking.Type == UserRankingType.EpisodesByActor && userRanking is UserEpisodesByActorRanking;

      if (!result)
        return false;

      var ranking = (UserEpisodesByActorRanking)userRanking;

      var series = Container.Resolve<Providers._Series.ISeriesProvider>().GetSeriesId(ranking.SeriesId);

      if (series == null)
      {
        Message += $"{ranking.SeriesId} isn't series valid";

        return false;
      }

      // A failed series lookup returns before anything is written, so the ranking is left
      // unchanged in that case.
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

      // Every item is visited, even after an earlier item fails. An episode id not found in the
      // season sets result to false and skips to the next item. A match copies the stored episode
      // name, first photo and position onto the item.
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

      // A missing actor returns false without adding anything to Message.
      if (ranking.Actor == null) return false;

      var person = Container.Resolve<Providers.Persons.IPersonsProvider>().GetPersonById(ranking.Actor.Id);

      // The actor is replaced with a new object built from the stored person. Role is taken from
      // the first matching actor entry across all seasons of the series, not only the chosen
      // season, and stays null when no season lists the person.
      if (person != null)
        ranking.Actor = new ActorBase
        {
          Id = person.Id,
          Photo = person.Photo,
          FullName = person.FullName,
          Role = series.Seasons?.SelectMany(a => a.Actors).FirstOrDefault(a => a.Id == person.Id)?.Role
        };

      // result still carries any item failure, so it is true only if every item and the person
      // check passed.
      result &= person != null;

      if (!result)
        Message += $"{ranking.Actor.Id} isn't person; ";

      return result;
    }
  }
}
