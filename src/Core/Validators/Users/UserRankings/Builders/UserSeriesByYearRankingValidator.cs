using Common.Providers._Series;
using System;
using System.Linq;
using Unity;
using Common.Core.Users.UserRankings.Validators;

namespace Common.Core.Users.UserRankings.Builders
{
    /// <inheritdoc />
    public class UserSeriesByYearRankingValidator : UserRankingValidator
    {
        /// <summary>
        /// It is method validates UserRanking . It checks:  
        /// UserRanking is UserSeriesByYearRanking.
        /// Items is exist and sereis am in items.
        /// Year is greater than 1900.
        /// It assignes Information for items.
        /// </summary>
        /// <param name="userRanking">UserRanking</param>
        /// <exception cref="ArgumentNullException">If userRanking is null throw new ArgumentNullException</exception>
        /// <returns>A Boolean general value true, if userRanking passed to all validator's check.</returns>
        public override bool Validate(UserRanking userRanking)
        {
            if(userRanking == null) { throw new ArgumentNullException(nameof(userRanking)); }

            // Both the Type tag and the runtime class must match. A mismatch returns false without
            // adding to Message.
            bool isValid = userRanking.Type == UserRankingType.SeriesByYear && userRanking is UserSeriesByYearRanking;
            
            if(!isValid) { return false; }

            var ranking = (UserSeriesByYearRanking)userRanking;

            var series = Container.Resolve<ISeriesProvider>().GetSeriesListByIds(ranking.Items.Select(a => a.SeriesId));

            // Found items get name, description and photo copied from the stored series, even if
            // the year check fails afterwards.
            ranking.Items.ForEach(a =>
            {
                isValid &= series.Any(b => b.Id == a.SeriesId);
                var s = series.FirstOrDefault(b => b.Id == a.SeriesId);
                if(s != null)
                {   
                    a.SeriesDescription = s.GetDescription();
                    a.SeriesName = s.GetName();
                    a.SeriesPhoto = s.GetPhoto();
                }


                if(!isValid)
                {
                    Message += string.Format("{0} isn't series; ", a.SeriesId);
                }
            });

            // The bound is strict: 1900 is rejected and 1901 is accepted.
            isValid &= ranking.Year > 1900;

            if(!isValid)
            {
                Message += "year isn't valid; ";
            }

            return isValid;
        }
    }
}
