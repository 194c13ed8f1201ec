/*
 * Turns a stored comment-on-episode activity into a response that carries the series, season,
 * episode, commentator and comment it refers to. CreateActivityResponse casts the activity and
 * loads the series and the user through the bulk loaders held by the base class. It then walks
 * from series to season to episode to comment by id. Any missing link above the comment throws,
 * while a missing comment is only logged and yields null, so callers must handle a null response.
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
using UserConversations = Common.SharedObject.Conversations.UserConversations;
using LocalComment = Common.SharedObject.LocalComment;

namespace Common.Core.Activities.Builders
{
    public class CommentOnEpisodeResponseBuilder : ActivityResponseBuilder
    {
        #region Constructors

        public CommentOnEpisodeResponseBuilder(ILogger logger, ActivityData activity, ICollection<IEnititiesBulkLoader> loaders)
            : base(logger, activity, loaders)
        {
        }

        #endregion

        #region Overrides

        /// <summary>
        /// Requires ActivityData to be a CommentOnEpisodeData; after the base null check, any other
        /// activity type throws InvalidCastException.
        /// </summary>
        public override ActivityResponse CreateActivityResponse()
        {
            CheckArgumentNullException();

            CommentOnEpisodeData localActivity;
            if ((localActivity = ActivityData as CommentOnEpisodeData) == null)
                throw new InvalidCastException("ActivityData");

            var loader = GetSeriesLoader();
            var userLoader = GetUserLoader();

            Series serie;
            // The `as Series` cast makes an entity of another type fail the same way as an absent
            // one.
            if ((serie = loader.GetEntityItem(localActivity.SeriesId) as Series) == null)
                throw new Exception(string.Format("series {0} does longer exist", localActivity.SeriesId));

            UserConversations user;
            if ((user = userLoader.GetEntityItem(localActivity.CommentatorId) as UserConversations) == null)
                throw new Exception(string.Format("user with {0} does longer exist", localActivity.CommentatorId));

            Season season;
            // A null Seasons collection gives null here, so it throws just like an unknown season
            // id.
            if ((season = serie.Seasons?.FirstOrDefault(a => a.Id == localActivity.SeasonId)) == null)
                throw new Exception(string.Format("season {0} for series {1} does longer exist", localActivity.SeasonId,
                    localActivity.SeriesId));

            Episode episode;
            if ((episode = season.Episodes?.FirstOrDefault(a => a.Id == localActivity.EpisodeId)) == null)
                throw new Exception(string.Format("episode {0} for season {1} for series {2} does longer exist",
                    localActivity.EpisodeId, localActivity.SeasonId, localActivity.SeriesId));

            LocalComment comment;
            // Unlike its parents, a deleted comment is a soft failure: only this lookup falls
            // through to the logged null return below.
            if ((comment = episode.Comments?.FirstOrDefault(a => a.Id == localActivity.CommentId)) != null)
            {
                return new CommentOnEpisodeResponse(ActivityResponseFactory.Create(localActivity))
                {
                    Series = serie.GetSeries(),
                    Commentator = user.GetUser(),
                    Season = season.GetSeason(),
                    Episode = episode.GetEpisode(),
                    Comment = comment
                };
            }
            Logger.Error(string.Format("activity with {0} related comment does longer exist", localActivity.CommentId));
            return null;
        }

        #endregion
    }
}
