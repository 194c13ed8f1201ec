/*
 * Builds the response for a comment on a person. The person and the commentator come from the
 * person and user bulk loaders, and the comment is found by id in the person's Comments. A missing
 * person or commentator throws, while a missing comment logs an error and returns null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Containers;
using Common.Core.Activities.BulkLoaders;
using Common.Core.Activities.Models;
using Common.Core.Persons.Builders;
using Common.Datas.CollectionFactories.Activities;
using Common.SharedObject.Conversations;
using Common.SharedObject.Persons;
using NLog;
using Unity;

namespace Common.Core.Activities.Builders
{
    public class CommentOnPersonResponseBuilder : ActivityResponseBuilder
    {
        public CommentOnPersonResponseBuilder(ILogger logger, ActivityData activity, ICollection<IEnititiesBulkLoader> loaders) : base(logger, activity, loaders)
        {
        }

        public override ActivityResponse CreateActivityResponse()
        {
            CheckArgumentNullException();
            var localActivity = ActivityData as CommentOnPersonData;
            if (localActivity == null) throw new InvalidCastException("ActivityData");
            // The person loader is looked up with SingleOrDefault, so supplying two person loaders
            // throws here.
            var personloader = GetPersonLoader();
            var userLoader = GetUserLoader();
            
            var person = personloader.GetEntityItem( localActivity.PersonId) as Person;
            if (person == null) throw new Exception(string.Format("person with {0} does longer exist",  localActivity.PersonId));
            var commentator = userLoader.GetEntityItem(localActivity.CommentatorId) as UserConversations;
            if (commentator == null)
                throw new Exception(string.Format("user with {0} does longer exist",
                    localActivity.CommentatorId));
            var comment = person.Comments.FirstOrDefault(a => a.Id == localActivity.CommentId);
            if (comment != null)
            {
                // Properties are set one by one on the base response from ActivityResponseFactory;
                // Summaries come from an IPersonSummariesBuilder resolved from the shared
                // container on each call.
                var response =new CommentOnPersonResponse(ActivityResponseFactory.Create(localActivity));
                response.Person = PersonDataReducer.GetPerson(person);
                response.Summaries=Container.Resolve<IPersonSummariesBuilder>().Build(person);
                response.Commentator = UserDataReducer.GetUser(commentator);
                response.Comment = comment;
              
                return response;

            }
            Logger.Error(string.Format("activity with {0} related comment does longer exist", localActivity.CommentId));
            return null;
        }
    }
}
