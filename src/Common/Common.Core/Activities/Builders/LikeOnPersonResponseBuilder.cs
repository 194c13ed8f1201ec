/*
 * Produces the response for a like on a person, adding the person's summaries to the usual person,
 * liker and like fields. The person and user come from the base class's bulk loaders. The like is
 * the first one in the person's likes whose Liker matches the activity. An IPersonSummariesBuilder
 * resolved from the container builds the summaries. A missing person or user throws the matching
 * not-exist exception; a missing like is logged and null is returned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Core.Activities.BulkLoaders;
using Common.Core.Activities.Models;
using Common.Core.Activities.Reducers;
using Common.Core.Persons.Builders;
using Common.Datas.CollectionFactories.Activities;
using Common.Exceptions;
using Common.SharedObject.Conversations;
using Unity;
using NLog;

namespace Common.Core.Activities.Builders
{
    public class LikeOnPersonResponseBuilder : ActivityResponseBuilder
    {
        public LikeOnPersonResponseBuilder(ILogger logger, ActivityData activity, ICollection<IEnititiesBulkLoader> loaders)
            : base(logger, activity, loaders)
        {
        }

        #region public method

        public override ActivityResponse CreateActivityResponse()
        {
            CheckArgumentNullException();

            var localActivity = ActivityData as LikeOnPersonData;

            if (localActivity == null)
            {
                throw new InvalidCastException("ActivityData");
            }

            var personLoader = GetPersonLoader();
            var userLoader = GetUserLoader();
            var person = personLoader.GetEntityItem(localActivity.PersonId) as SharedObject.Persons.Person;

            if (person == null)
            {
                throw new PersonNotExistException(localActivity.PersonId);
            }

            var user = userLoader.GetEntityItem(localActivity.LikerId) as UserConversations;

            if (user == null)
            {
                throw new UserNotExistException(localActivity.LikerId);
            }

            var like = person.Likes.FirstOrDefault(a => a.Liker == localActivity.LikerId);

            if (like != null)
            {
                // Summaries are built only after a like is found, so activities that end in null
                // cost no summary work.
                var response = new LikeOnPersonResponse(ActivityResponseFactory.Create(localActivity));

                response.Person = person.GetPerson();
                response.Summaries = Container.Resolve<IPersonSummariesBuilder>().Build(person);
                response.Liker = user.GetUser();
                response.Like = like;

                return response;
            }

            Logger.Error(string.Format("activity with {0} but related like does longer exist", localActivity.LikerId));

            return null;
        }

        #endregion
    }
}
