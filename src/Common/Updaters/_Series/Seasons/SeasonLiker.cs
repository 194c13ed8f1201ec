/*
 * Records or withdraws a user's like on a season of a series. The same like state is applied to
 * the season stored on the series and to the matching season entry in the user's liked-series
 * list, both are saved, and the user's season-like activity is then updated.
 */
using System.Linq;
using Common.Core.Users.Critics;
using Common.Exceptions;
using Common.Factories;
using Common.Providers._Series;
using Common.Providers.Users;
using Common.SharedObject.Conversations;
using Common.Updaters.Activities;
using Common.Updaters.Movies;
using Common.Updaters.Notes;
using Common.Updaters.Users;
using Evrifen.Service.Utilities;
using Unity;

namespace Common.Updaters._Series.Seasons
{
    public class SeasonLiker : ItemLiker, ISeasonLiker
    {
      
        /// <summary>
        /// Both branches run the same lookups and the same two BuildLike calls with tolike. They
        /// differ only in whether the activity entry is added or removed.
        /// </summary>
        public void Like(string liker, string seriesId, string seasonId, bool tolike)
        {
            if (!liker.IsObjectId())
                throw new System.NotSupportedException("liker");
            if (tolike)
            {
                var series = Container.Resolve<ISeriesProvider>().GetSeriesId(seriesId);
                if (series == null)
                    throw new SeriesNotExistException(seriesId);
                var season = series.Seasons?.FirstOrDefault(a => a.Id == seasonId);
                if (season == null)
                    throw new SeasonNotExistException(seriesId, seasonId);
                var user = Container.Resolve<IUserProvider>().GetUserByIdentifier(liker);
                if (user == null)
                    throw new UserNotExistException(liker);
                var seriesLiked = Container.Resolve<ISeriesLikedAdderProvider>(GetUserParameter(user)).GetSeries(series);
                var seasonLiked =  Container.Resolve<ISeasonAdderProvider>().GetSeason(seriesLiked, season);
                var elementLikeBuilder = Container.Resolve<IElementLikeBuilder>();
                // The user's season entry is updated and the user saved before the series copy is
                // changed.
                elementLikeBuilder.BuildLike(seasonLiked, liker, tolike);
                Container.Resolve<IUserUpdater>().UpdateUser(user);
                elementLikeBuilder.BuildLike(season, liker, tolike);
                Container.Resolve<ISeriesUpdater>(EntityUpdaterType.Normal.ToString()).Update(series);
                // The activity entry is written last, after both copies are saved, and is keyed by
                // series id, season id and liker.
                Container.Resolve<ILikeOnSeasonActivityUpdater>(GetUserParameter(user)).Add(seriesId, seasonId ,liker);
            }
            else
            {
                var series = Container.Resolve<ISeriesProvider>().GetSeriesId(seriesId);
                if (series == null)
                    throw new SeriesNotExistException(seriesId);
                var season = series.Seasons?.FirstOrDefault(a => a.Id == seasonId);
                if (season == null)
                    throw new SeasonNotExistException(seriesId, seasonId);
                var user = Container.Resolve<IUserProvider>().GetUserByIdentifier(liker);
                if (user == null)
                    throw new UserNotExistException(liker);
                var seriesLiked = Container.Resolve<ISeriesLikedAdderProvider>(GetUserParameter(user)).GetSeries(series);
                var seasonLiked = Container.Resolve<ISeasonAdderProvider>().GetSeason(seriesLiked, season);
                var elementLikeBuilder = Container.Resolve<IElementLikeBuilder>();
                elementLikeBuilder.BuildLike(seasonLiked, liker, tolike);
                Container.Resolve<IUserUpdater>().UpdateUser(user);
                elementLikeBuilder.BuildLike(season, liker, tolike);
                Container.Resolve<ISeriesUpdater>(EntityUpdaterType.Normal.ToString()).Update(series);
                // Remove takes only the season id and the liker, so the series id plays no part in
                // matching the entry to withdraw.
                Container.Resolve<ILikeOnSeasonActivityUpdater>(GetUserParameter(user)).Remove(seasonId, liker);
            }

        }

       
    }
}
