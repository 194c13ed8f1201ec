/*
 * Checks a plain actors user ranking by looking up every ranked person in one batch call to the
 * persons provider. Each person found fills the item's name, photo and description. Each missing
 * person adds its id to Message and makes the result false. No movie or series lookup is made, so
 * no role data is set.
 */
using System;
using System.Linq;
using Common.Providers.Persons;
using Common.SharedObject.Persons;
using Common.Core.Users.UserRankings.Validators;
using Unity;

namespace Common.Core.Users.UserRankings.Builders
{
    public class UserActorsRankingValidator : UserRankingValidator
    {
        public override bool Validate(UserRanking userRanking)
        {
            if (userRanking == null)
            {
                throw new ArgumentNullException(nameof(userRanking));
            }
            // A wrong Type or runtime class returns false with no message.
            var value = userRanking.Type == UserRankingType.Actors && userRanking is UserActorsRanking;
            if (!value)
            {
                return false;
            }
            var localData = (UserActorsRanking)userRanking;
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
                                        // Every item is processed, so Message lists each unknown
                                        // person, not just the first.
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
