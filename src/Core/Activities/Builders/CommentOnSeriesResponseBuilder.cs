/*
 * Builds the response for a comment on a series, following the same steps as the movie and person
 * comment builders. The series and the commentator are loaded through the series and user bulk
 * loaders, the comment is matched by id in the series' Comments, and the series is shrunk with
 * SeriesDataReducer. A missing series or commentator throws; a missing comment logs and returns
 * null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Core.Activities.BulkLoaders;
using Common.Core.Activities.Models;
using Common.Core.Activities.Reducers;
using Common.Datas.CollectionFactories.Activities;
using Common.SharedObject.Conversations;
using Common.SharedObject.ESeries;
using NLog;

namespace Common.Core.Activities.Builders
{
    public class CommentOnSeriesResponseBuilder : ActivityResponseBuilder
    {
         
        public CommentOnSeriesResponseBuilder(ILogger logger, ActivityData activity, ICollection<IEnititiesBulkLoader> loaders) : base(logger, activity, loaders)
        {
        }

        public override ActivityResponse CreateActivityResponse()
        {
            CheckArgumentNullException();
            var localActivity = ActivityData as CommentOnSeriesData;
            if (localActivity == null) throw new InvalidCastException("ActivityData");
            var seriesloader = GetSeriesLoader();
            var userLoader = GetUserLoader();
            // The as cast yields null both when the loader returns null and when it returns a
            // non-Series object, and either case throws on the next line.
            var series = seriesloader.GetEntityItem( localActivity.SeriesId) as Series;
            if (series == null) throw new Exception(string.Format("series {0} does longer exist",  localActivity.SeriesId));
            var commentator = userLoader.GetEntityItem(localActivity.CommentatorId) as UserConversations;
            if (commentator == null)
                throw new Exception(string.Format("user with {0} does longer exist",
                    localActivity.CommentatorId));
            var comment = series.Comments.FirstOrDefault(a => a.Id == localActivity.CommentId);
            if (comment != null)
                return new CommentOnSeriesResponse(ActivityResponseFactory.Create(localActivity))
                {
                    Series= SeriesDataReducer.GetSeries(series),
                    Commentator = UserDataReducer.GetUser(commentator),
                    Comment = comment
                 };
            // Only reached if no comment matched; null is returned rather than an exception.
            Logger.Error(string.Format("activity with {0} related comment does longer exist", localActivity.CommentId));
            return null;
        }
    }
}
