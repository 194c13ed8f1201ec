/*
 * Checks a SeasonsByTag ranking: the type and class must match, the series must exist, every
 * item's season must belong to it, and Tag must be non-empty. Reasons are appended to Message, and
 * series and season fields are only checked, not rewritten.
 */
using System;
using System.Linq;
using Evrifen.Service.Utilities;
using Unity;

namespace Common.Core.Users.UserRankings.Validators
{
    public class UserSeasonsByTagRankingValidator : UserRankingValidator
    {
        public override bool Validate(UserRanking userRanking)
        {
            if (userRanking == null)
                throw new ArgumentNullException(nameof(userRanking));

            var valid = userRanking.Type == UserRankingType.SeasonsByTag && userRanking is UserSeasonsByTagRanking;
            if(!valid)
                return false;

            var ranking = (UserSeasonsByTagRanking)userRanking;
            var series = Container.Resolve<Providers._Series.ISeriesProvider>().GetSeriesId(ranking.SeriesId);
            if (series == null)
            {
                Message += $"{ranking.SeriesId} isn't valid series; ";
                return false;
            }

            ranking.Items.ForEach(item =>
            {
                valid &= series.Seasons.Any(a => a.Id == item.SeasonId);
                if (!valid)
                    Message += $"{item.SeasonId} isn't season for series {ranking.SeriesId}; ";
            });

            // Tag is checked even after a failed season check; with no items, only the series and
            // the tag decide the result.
            valid &= !Utility.IsNullOrEmpty(ranking.Tag);
            if (!valid)
                Message += $"Tag isn't valid; ";
            return valid;
        }
    }
}
