/*
 * Checks a SeasonsByActor ranking against series and person data and fills in canonical series,
 * season and actor details, including the actor's role from the series cast. Reasons for failure
 * are appended to Message.
 */
using System;
using System.Linq;
using Common.SharedObject.ESeries;
using Common.SharedObject.PersonBases;
using Evrifen.Service.Utilities;
using Unity;

namespace Common.Core.Users.UserRankings.Validators
{
    public class UserSeasonsByActorRankingValidator : UserRankingValidator
    {
        public override bool Validate(UserRanking userRanking)
        {
            if (userRanking == null)
                throw new ArgumentNullException(nameof(userRanking));

            // Both the enum Type and the runtime class must match; otherwise false is returned
            // with no message.
            var valid = userRanking.Type == UserRankingType.SeasonsByActor && userRanking is UserSeasonsByActorRanking;
            if (!valid)
                return false;

            var ranking = (UserSeasonsByActorRanking)userRanking;

            var series = Container.Resolve<Providers._Series.ISeriesProvider>().GetSeriesId(ranking.SeriesId);
            if (series == null)
            {
                Message += $"{ranking.SeriesId} isn't valid series";
                return false;
            }

            ranking.SeriesId = series.Id;
            ranking.SeriesName = series.Name;
            ranking.SeriesPhoto = series.Photo;

            // valid is AND-ed per item, so one season outside the series makes the whole result
            // false, while the remaining matched items are still filled in.
            ranking.Items.ForEach(item =>
            {
                valid &= series.Seasons.Any(a => a.Id == item.SeasonId);
                var season = series.Seasons.FirstOrDefault(a => a.Id == item.SeasonId);
                if (season != null)
                {
                    item.SeasonId = season.Id;
                    item.SeasonPosition = season.Position;
                    item.SeasonPhoto = season.Photo;
                }

                if (!valid)
                    Message += $"{item.SeasonId} isn't season for series {ranking.SeriesId}; ";
            });


            // A null actor fails without a message, after the series and season fields have
            // already been rewritten.
            if (ranking.Actor == null)
                return false;
            var person = Container.Resolve<Providers.Persons.IPersonsProvider>().GetPersonById(ranking.Actor.Id);
            if (person == null)
            {
                Message += $"{ranking.Actor.Id} isn't valid person";
                return false;
            }
            // The role comes from the first cast entry with the person's Id across all seasons. If
            // the person is in no season's cast, the role is null but the actor is still set.
            var actor = series.Seasons?.SelectMany(a => a.Actors).FirstOrDefault(a => a.Id == person.Id);

            ranking.Actor = new ActorBase()
            {
                Id = person.Id,
                Photo = person.Photo,
                FullName = person.FullName,
                Role = actor?.Role
            };
            if (!valid)
                Message += $"{ranking.Actor.Id} isn't person; ";

            return valid;
        }
    }
}
