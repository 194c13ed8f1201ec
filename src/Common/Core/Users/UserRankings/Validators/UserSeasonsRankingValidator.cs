/*
 * Checks a Seasons ranking and copies the series name and photo, plus each matched season's
 * position and photo, onto it. Returns false when the type or class does not match or any item's
 * season is not in the series.
 */
using System;
using System.Linq;
using Evrifen.Service.Utilities;
using Unity;

namespace Common.Core.Users.UserRankings.Validators
{
    public class UserSeasonsRankingValidator : UserRankingValidator
    {
        public override bool Validate(UserRanking userRanking)
        {
            if (userRanking == null)
                throw new ArgumentNullException(nameof(userRanking));

            var valid = userRanking.Type == UserRankingType.Seasons && userRanking is UserSeasonsRanking;
            if (!valid)
                return false;

            var ranking = (UserSeasonsRanking)userRanking;

            var series = Container.Resolve<Providers._Series.ISeriesProvider>().GetSeriesId(ranking.SeriesId);
            // An unknown series does not return early: each item then fails, but a ranking with no
            // items returns true.
            if (series != null)
            {
                ranking.SeriesId = series.Id;
                ranking.SeriesName = series.Name;
                ranking.SeriesPhoto = series.Photo;
            }

            ranking.Items.ForEach(item =>
            {
                // AND-ed per item, so one unmatched season makes the result false.
                valid &= series != null && series.Seasons.Any(a => a.Id == item.SeasonId);
                var season = series?.Seasons.FirstOrDefault(a => a.Id == item.SeasonId);
                if (season != null)
                {
                    item.SeasonId = season.Id;
                    item.SeasonPosition = season.Position;
                    item.SeasonPhoto = season.Photo;
                }

                if (!valid)
                    Message += $"{item.SeasonId} isn't season for series {ranking.SeriesId}; ";
            });

            return valid;
        }
    }
}
