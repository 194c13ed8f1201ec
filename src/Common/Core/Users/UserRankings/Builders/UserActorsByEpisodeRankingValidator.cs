/*
 * Checks that an actors-by-episode user ranking points at an existing series, season and episode,
 * and copies their current ids, names, positions and photos into the ranking. Each level is looked
 * up inside the one above it, so a missing series leaves the season and episode null too. Ranked
 * persons are then fetched in one batch and each item gets person data and, where the person is in
 * the episode's cast, role data. Every failure adds to Message and makes the result false.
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
    public class UserActorsByEpisodeRankingValidator : UserRankingValidator
    {
        public override bool Validate(UserRanking userRanking)
        {
            if (userRanking == null)
            {
                throw new ArgumentNullException(nameof(userRanking));
            }
            // Both the Type tag and the runtime class must match. A mismatch returns false and
            // adds nothing to Message.
            var value = userRanking.Type == UserRankingType.ActorsByEpisode && userRanking is UserActorsByEpisodeRanking;
            if (!value)
            {
                return false;
            }
            var localData = (UserActorsByEpisodeRanking) userRanking;
            var series = Container.Resolve<ISeriesProvider>().GetSeriesId(localData.SeriesId);
            if (series !=null)
            {
                localData.SeriesId = series.Id;
                localData.SeriesName = series.Name;
                localData.SeriesPhoto = series.Photo;
            }
            // Once value is false it stays false, so each later check also adds its message. For
            // example, an unknown series yields the series, season and episode messages, in that
            // order.
            value = value && series != null;
            if (!value)
            {
                Message += $"{localData.SeriesId} isn't series; ";
            }
            // The season is searched only within the found series, matched by SeasonId.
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
            var episode = season?.Episodes.FirstOrDefault(a => a.Id == localData.EpisodeId);
            if (episode != null)
            {
                localData.EpisodeId = episode.Id;
                localData.EpisodePosition = episode.Position;
                localData.EpisodeTitle = episode.Name;
                // Uses the first photo's Image, or an empty string when Photos is null or empty.
                localData.EpisodePhoto = episode.Photos?.Any() == true ? episode.Photos.FirstOrDefault().Image : "";
            }
            value = value && episode != null;
            if (!value)
            {
                Message += $"{localData.EpisodeId} isn't episode; ";
            }
            // All person ids are resolved in a single provider call, and items are matched to the
            // result by id.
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
                // A person who is not among the episode's actors still passes, and their role
                // fields keep whatever they held.
                var actor = episode?.Actors.FirstOrDefault(a => a.Id == item.PersonId);
                if (actor != null)
                {
                    item.Role = actor.Role;
                    item.RolePhoto = actor.RoleEntity?.Photo;
                    // This is the zero-based index of the actor in the episode's actor list, for
                    // example 0 for the first listed actor.
                    item.RolePosition = episode.Actors.FindIndex(a => a.Id == item.PersonId);
                }
                // Only an unknown person fails an item. The lambda writes to the captured value,
                // so the failure carries out to the return.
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
