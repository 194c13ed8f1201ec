/*
 * Turns a comment-on-season activity into a response with the series, season, commentator and
 * comment. It casts the activity and loads the series and the commentator through the loaders held
 * by the base class. It then finds the season in the series, and the comment in the season, by id.
 * A missing series, user or season throws; a missing comment is logged and yields null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Core.Activities.BulkLoaders;
using Common.Core.Activities.Models;
using Common.Core.Activities.Reducers;
using Common.Datas.CollectionFactories.Activities;
using Common.SharedObject.Cinemas;
using Common.SharedObject.ESeries;
using NLog;
using Series = Common.SharedObject.ESeries.Series;
using LocalComment = Common.SharedObject.LocalComment;

namespace Common.Core.Activities.Builders
{
    public class CommentOnSeasonResponseBuilder : ActivityResponseBuilder
    {
        #region Constructors

        public CommentOnSeasonResponseBuilder(ILogger logger, ActivityData activity, ICollection<IEnititiesBulkLoader> loaders)
            : base(logger, activity, loaders)
        {
        }

        #endregion

        #region Publics

        public override ActivityResponse CreateActivityResponse()
        {
            CheckArgumentNullException();

            CommentOnSeasonData localActivity;
            // Only CommentOnSeasonData is accepted; any other type throws InvalidCastException.
            if ((localActivity = ActivityData as CommentOnSeasonData) == null)
                throw new InvalidCastException("ActivityData");

            var loader = GetSeriesLoader();
            var userLoader = GetUserLoader();

            Series serie;
            if ((serie = loader.GetEntityItem(localActivity.SeriesId) as Series) == null)
                throw new Exception(string.Format("series {0} does longer exist", localActivity.SeriesId));

            Common.SharedObject.Conversations.UserConversations user;
            if ((user = userLoader.GetEntityItem(localActivity.CommentatorId) as Common.SharedObject.Conversations.UserConversations) == null)
                throw new Exception(string.Format("user with {0} does longer exist", localActivity.CommentatorId));

            Season season;
            // A null Seasons collection resolves to null and throws like an unknown season id.
            if ((season = serie.Seasons?.FirstOrDefault(a => a.Id == localActivity.SeasonId)) == null)
                throw new Exception(string.Format("season {0} for series {1} does longer exist", localActivity.SeasonId,
                    localActivity.SeriesId));

            LocalComment comment;
            // When Comments is null, the ?. makes the comment count as missing, which leads to the
            // logged null return rather than an exception.
            if ((comment = season.Comments?.FirstOrDefault(a => a.Id == localActivity.CommentId)) != null)
            {
                // The base response from ActivityResponseFactory is wrapped, and each loaded
                // entity is converted by its own Get method before being attached.
                return new CommentOnSeasonResponse(ActivityResponseFactory.Create(localActivity))
                {
                    Series = serie.GetSeries(),
                    Season = season.GetSeason(),
                    Commentator = user.GetUser(),
                    Comment = comment
                };
            }
            Logger.Error(string.Format("activity with {0} related comment does longer exist", localActivity.CommentId));
            return null;
        }

        #endregion
    }
}
