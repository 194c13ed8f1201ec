using Common.Providers._Series;
using Common.Providers.Tags;
using Evrifen.Service.Utilities;
using System;
using System.Linq;
using Unity;
using Common.Core.Users.UserRankings.Validators;

namespace Common.Core.Users.UserRankings.Builders
{
    /// <inheritdoc />
    public class UserSeriesByTagRankingValidator : UserRankingValidator
    {
        /// <summary>
        /// It is method validates UserRanking . It checks:  
        /// UserRanking is UserSeriesByTagRanking.
        /// Items is exist and sereis am in items.
        /// Tag isn't null and isn't empty.
        /// </summary>
        /// <param name="userRanking">UserRanking</param>
        /// <exception cref="ArgumentNullException">If userRanking is null throw new ArgumentNullException</exception>
        /// <returns>A Boolean general value true, if userRanking passed to all validator's check.</returns>
        public override bool Validate(UserRanking userRanking)
        {
            if (userRanking == null)
            {
                throw new ArgumentNullException(nameof(userRanking));
            }

            // Both the Type tag and the runtime class must match. A mismatch returns false without
            // adding to Message.
            var isValid = userRanking.Type == UserRankingType.SeriesByTag && userRanking is UserSeriesByTagRanking;

            if (!isValid)
            {
                return false;
            }

            var ranking = (UserSeriesByTagRanking)userRanking;
            var series = Container.Resolve<ISeriesProvider>().GetSeriesListByIds(ranking.Items.Select(a => a.SeriesId));
            
            // Items are only checked for existence here; their series name, description and photo
            // are not filled in.
            ranking.Items.ForEach(a =>
            {   
                isValid &= series.Any(b => b.Id == a.SeriesId);

                if (!isValid)
                {
                    Message += string.Format("{0} isn't series; ", a.SeriesId);
                }
            });

            // The tag must be neither null nor empty, as judged by Utility.IsNullOrEmpty. Its
            // value is not looked up anywhere.
            isValid &= !Utility.IsNullOrEmpty(ranking.Tag);

            if (!isValid)
            {
                Message += "Tag isn't valid; ";
            }

            return isValid;
        }
    }
}
