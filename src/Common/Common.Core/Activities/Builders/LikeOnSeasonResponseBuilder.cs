/*
 * Creates the response for a like on one season of a series, returning the series, the season, the
 * liker and the like. The series and the user come from the base class's bulk loaders. The season
 * is then picked from the series by id, and its likes are searched for the liker. A series, user
 * or season that cannot be found throws its own not-exist exception, whereas a missing like is
 * logged and null is returned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Core.Activities.BulkLoaders;
using Common.Core.Activities.Models;
using Common.Core.Activities.Reducers;
using Common.Datas.CollectionFactories.Activities;
using Common.Exceptions;
using Common.SharedObject.Conversations;
using NLog;

namespace Common.Core.Activities.Builders
{
    public class LikeOnSeasonResponseBuilder : ActivityResponseBuilder
    {
        public LikeOnSeasonResponseBuilder(ILogger logger, ActivityData activity, ICollection<IEnititiesBulkLoader> loaders)
            : base(logger, activity, loaders)
        {
        }

        #region public method

        public override ActivityResponse CreateActivityResponse()
        {
            CheckArgumentNullException();

            var localActivity = ActivityData as LikeOnSeasonData;

            if (localActivity == null)
            {
                throw new InvalidCastException("ActivityData");
            }

            var seriesLoader = GetSeriesLoader();
            var userLoader = GetUserLoader();
            var series = seriesLoader.GetEntityItem(localActivity.SeriesId) as SharedObject.ESeries.Series;

            if (series == null)
            {
                throw new SeriesNotExistException(localActivity.SeriesId);
            }

            var user = userLoader.GetEntityItem(localActivity.LikerId) as UserConversations;

            if (user == null)
            {
                throw new UserNotExistException(localActivity.LikerId);
            }

            // A null Seasons collection and an unknown SeasonId both give null here and are
            // reported the same way below.
            var season = series.Seasons?.FirstOrDefault(a => a.Id == localActivity.SeasonId);

            if (season == null)
            {
                throw new SeasonNotExistException(localActivity.SeriesId, localActivity.SeasonId);
            }

            // The like is searched on the season, not the series, so a like on the series as a
            // whole does not match here.
            var like = season.Likes.FirstOrDefault(a => a.Liker == localActivity.LikerId);

            if (like != null)
            {
                return new LikeOnSeasonResponse(ActivityResponseFactory.Create(localActivity))
                {
                 
                    Series = series.GetSeries(),
					Season = season.GetSeason(),
                    Liker = user.GetUser(),
                    Like = like
                };
            }

            Logger.Error(string.Format("activity with {0} but related like does longer exist", localActivity.LikerId));

            return null;
        }

        #endregion
    }
}
