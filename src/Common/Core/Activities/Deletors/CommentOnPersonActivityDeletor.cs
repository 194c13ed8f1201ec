/*
 * Removes a user's activity entry for a comment on a person, only after that comment is gone from
 * the person resolved through the persons provider. Delete returns false when the activity is
 * missing or the comment still exists.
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
    /// Used to delete comment on person activity
    /// </summary>
    public class CommentOnPersonActivityDeletor : ActivityDeletor, IUserActivityDeletor
    {
        public bool Delete
        (
             UserConversations user,
             string activityId
         )
        {
            if (user is null)
                throw new ArgumentNullException(nameof(user));

            // A null Activities list makes activity null, so the method returns false before any
            // RemoveAll.
            var activity = user.Activities?.FirstOrDefault(a => a.Id == activityId);
            if (activity is null)
                return false;

            if (!(activity is CommentOnPersonData CommentOnPersonActivity))
                throw new InvalidCastException(nameof(activity));

            var person = Container.Resolve<IPersonsProvider>().GetPersonById(CommentOnPersonActivity.PersonId);
            // A missing person throws MovieNotExistException with the person id, not false.
            if (person is null)
                throw new MovieNotExistException(CommentOnPersonActivity.PersonId);

            // Example: activity for comment c2 is kept while c2 is in person.Comments; once c2 is
            // absent, or Comments is null, the activity is removed.
            if (person.Comments?.FirstOrDefault(a => a.Id == CommentOnPersonActivity.CommentId) != null)
                return false;

            user.Activities.RemoveAll(a => a.Id == CommentOnPersonActivity.Id);

            return true;
        }
    }
}
