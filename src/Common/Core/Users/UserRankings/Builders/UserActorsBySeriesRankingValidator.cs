/*
 * Checks an actors-by-series user ranking: the series must exist, and its current id, name and
 * photo are copied into the ranking. Ranked persons are fetched in one batch. Each item gets
 * person data, plus role data taken from the first season, in season order, whose actor list holds
 * that person. An unknown series or an unknown person adds to Message and makes the result false.
 */
using System;
using System.Linq;
using Common.Providers.Persons;
using Common.Providers._Series;
using Common.SharedObject.ESeries;
using Common.SharedObject.Persons;
using Common.SharedObject.PersonBases;
using Common.Core.Users.UserRankings.Validators;
using Unity;

namespace Common.Core.Users.UserRankings.Builders
{
    public class UserActorsBySeriesRankingValidator : UserRankingValidator
    {
        public override bool Validate(UserRanking userRanking)
        {
            if (userRanking == null)
            {
                throw new ArgumentNullException(nameof(userRanking));
            }
            var value = userRanking.Type == UserRankingType.ActorsBySeries && userRanking is UserActorsBySeriesRanking;
            if (!value)
            {
                return false;
            }
            var localData = (UserActorsBySeriesRanking)userRanking;
            // GetSeriesId is called with the ranking's SeriesId, and a null result marks the
            // series as unknown.
            var series = this.Container.Resolve<ISeriesProvider>().GetSeriesId(localData.SeriesId);
            if (series != null)
            {
                localData.SeriesId = series.Id;
                localData.SeriesName = series.Name;
                localData.SeriesPhoto = series.Photo;
            }
            value = value && series != null;
            if (!value)
            {
                Message += $"{localData.SeriesId} isn't series; ";
            }
            var persons = this.Container.Resolve<IPersonsProvider>().GetPersonsByIds(localData.Items.Select(a => a.PersonId).ToList());
            localData.Items.ForEach(item =>
                                    {
                                        var person = persons.FirstOrDefault(a => a.Id == item.PersonId);
                                        if (person != null)
                                        {
                                            item.PersonName = person.FullName;
                                            item.PersonPhoto = person.Photo;
                                            item.PersonDescription = person.GetDescription();
                                        }
                                        // Flattens the actors of all seasons, so for a person in
                                        // seasons 1 and 3 the role from season 1 is used. No
                                        // RolePosition is set here.
                                        var actor = series?.Seasons.SelectMany(a => a.Actors).FirstOrDefault(a => a.Id == item.PersonId);
                                        if (actor != null)
                                        {
                                            item.Role = actor.Role;
                                            item.RolePhoto = actor.RoleEntity?.Photo;
                                        }
                                        // A person missing from every season is still valid. Only
                                        // an unknown person fails.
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
