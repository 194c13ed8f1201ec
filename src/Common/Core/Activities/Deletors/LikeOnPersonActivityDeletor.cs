/*
 * Removes a user's activity entry for a like on a person, only once that liker no longer appears
 * among the person's likes. The person comes from the resolved persons provider.
 */
using System;
using System.Linq;
using Common.Datas.CollectionFactories.Activities;
using Common.Exceptions;
using Common.Providers.Persons;
using Common.SharedObject.Conversations;
using Unity;

namespace Common.Core.Activities.Deletors
{
    /// <summary>
    /// Used to delete like on person activity
    /// </summary>
    public class LikeOnPersonActivityDeletor : ActivityDeletor, IUserActivityDeletor
    {
        public bool Delete
        (
             UserConversations user,
             string activityId
         )
        {
            if (user is null)
                throw new ArgumentNullException(nameof(user));

            // A null Activities list leaves activity null and returns false, so RemoveAll below is
            // never reached with a null list.
            var activity = user.Activities?.FirstOrDefault(a => a.Id == activityId);
            if (activity is null)
                return false;

            if (!(activity is LikeOnPersonData LikeOnPersonActivity))
                throw new InvalidCastException(nameof(activity));

            var person = Container.Resolve<IPersonsProvider>().GetPersonById(LikeOnPersonActivity.PersonId);
            // A missing person throws MovieNotExistException carrying the person id.
            if (person is null)
                throw new MovieNotExistException(LikeOnPersonActivity.PersonId);

            // Matching is by liker, so any like from this LikerId keeps the activity; a null Likes
            // list counts as no like and lets it be removed.
            if (person.Likes?.FirstOrDefault(a => a.Liker == LikeOnPersonActivity.LikerId) != null)
                return false;

            // RemoveAll removes every entry with this id.
            user.Activities.RemoveAll(a => a.Id == LikeOnPersonActivity.Id);

            return true;
        }
    }
}
