using Common.Providers._Series;
using Common.Providers.Persons;
using Common.SharedObject.PersonBases;
using System;
using System.Linq;
using Unity;
using Common.Core.Users.UserRankings.Validators;

namespace Common.Core.Users.UserRankings.Builders
{
    /// <inheritdoc />
    public class UserSeriesByCreatorRankingValidator : UserRankingValidator
    {

        /// <summary>
        /// It is method validates UserRanking . It checks:  
        /// UserRanking is UserSeriesByCreatorRanking.
        /// Items is exist and sereis am in items.
        /// Creator isn't null and creator is correct person.
        /// It assignes FullName and Photo for Creator and creator Information for items.
        /// </summary>
        /// <param name="userRanking">UserRanking</param>
        /// <exception cref="ArgumentNullException">If userRanking is null throw new ArgumentNullException</exception>
        /// <returns>A Boolean general value true, if userRanking passed to all validator's check.</returns>
        public override bool Validate(UserRanking userRanking)
        {
            if(userRanking == null) { throw new ArgumentNullException(nameof(userRanking)); }

            // Both the Type tag and the runtime class must match. A mismatch returns false without
            // adding to Message.
            bool isValid = userRanking.Type == UserRankingType.SeriesByCreator && userRanking is UserSeriesByCreatorRanking;
            
            if(!isValid) { return false; }

            var ranking = (UserSeriesByCreatorRanking)userRanking;

            // All item series are fetched in one provider call, then matched to items in memory by
            // Id.
            var series = Container.Resolve<ISeriesProvider>().GetSeriesListByIds(ranking.Items.Select(a => a.SeriesId));
            // Found items get name, description and photo copied from the stored series, even if
            // the ranking is rejected later. Unknown ids make the result false.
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

            // A missing Creator returns false and adds nothing to Message.
            if(ranking.Creator == null) { return false; }

            var creator = Container.Resolve<IPersonsProvider>().GetPersonById(ranking.Creator.Id);
            if(creator != null)
            {
                // Creator is replaced with a new Creator built from the stored person, so only Id,
                // FullName and Photo are kept.
                ranking.Creator = new Creator()
                {
                    Id = creator.Id,
                    FullName = creator.FullName,
                    Photo = creator.Photo
                };
            }
            isValid &= creator != null;

            if(!isValid)
            {
                Message += string.Format("{0} isn't person; ", ranking.Creator.Id);
            }

            return isValid;
        }
    }
}
