/*
 * Checks an actors-by-season user ranking: the series must exist and the season must be one of its
 * seasons. Both are copied into the ranking with their current ids, names, positions and photos.
 * Ranked persons are fetched in one batch, and each item gets person data and, where the person
 * acts in that season, role data. Every failure adds to Message and makes the result false.
 */
using System;
using System.Linq;
using Common.Providers.Persons;
using Common.Providers._Series;
using Common.SharedObject.Persons;
using Common.SharedObject.PersonBases;
using Common.Core.Users.UserRankings.Validators;
using Unity;

namespace Common.Core.Users.UserRankings.Builders
{
    public class UserActorsBySeasonRankingValidator : UserRankingValidator
    {
        public override bool Validate(UserRanking userRanking)
        {
            if (userRanking == null)
            {
                throw new ArgumentNullException(nameof(userRanking));
            }
            var value = userRanking.Type == UserRankingType.ActorsBySeason && userRanking is UserActorsBySeasonRanking;
            if (!value)
            {
                return false;
            }
            var localData = (UserActorsBySeasonRanking)userRanking;
            var series = Container.Resolve<ISeriesProvider>().GetSeriesId(localData.SeriesId);
            if (series != null)
            {
                localData.SeriesId = series.Id;
                localData.SeriesName = series.Name;
                localData.SeriesPhoto = series.Photo;
            }
            // If the series is missing, the season is null too, so the season message is also
            // added.
            value = value && series != null;
            if (!value)
            {
                Message += $"{localData.SeriesId} isn't series; ";
            }
            // The null-conditional operator skips the season lookup when there is no series.
            var season = series?.Seasons.FirstOrDefault(a => a.Id == localData.SeasonId);
            if (season != null)
            {
                localData.SeasonId = season.Id;
                localData.SeasonPosition = season.Position;
                localData.SeasonPhoto = season.Photo;
            }
            value = value && season != null;
            if (!value)
            {
                Message += $"{localData.SeasonId} isn't season; ";
            }
            // Persons are looked up even when the series or season check failed, so item data is
            // still filled.
            var persons = Container.Resolve<IPersonsProvider>().GetPersonsByIds(localData.Items.Select(a => a.PersonId).ToList());
            localData.Items.ForEach(item =>
            {
                var person = persons.FirstOrDefault(a => a.Id == item.PersonId);
                if (person != null)
                {
                    item.PersonName = person.FullName;
                    item.PersonPhoto = person.Photo;
                    item.PersonDescription = person.GetDescription();
                }
                var actor = season?.Actors.FirstOrDefault(a => a.Id == item.PersonId);
                if (actor != null)
                {
                    item.Role = actor.Role;
                    item.RolePhoto = actor.RoleEntity?.Photo;
                    // This is the zero-based index in season.Actors, for example 1 for the second
                    // listed actor.
                    item.RolePosition = season.Actors.FindIndex(a => a.Id == item.PersonId);
                }
                // Only an unknown person fails validation. A person outside the cast still passes.
                if (person == null)
                {
                    Message += $"{item.PersonId} isn't valid person;";
                    value = false;
                }
            });
            return value;
        }
    }
}
