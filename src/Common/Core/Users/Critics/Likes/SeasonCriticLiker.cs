/*
 * Applies or withdraws one user's like on a critic attached to a season of a series. The ids are
 * checked, then the series, season, user and critic are looked up, and any miss throws before a
 * write. The like is built on the element reached through the adder providers and on the season's
 * own critic. The user and series are saved, and the season activity is added or removed to match
 * toLike.
 */
using System;
using System.Linq;
using Common.Factories;
using Common.Providers._Series;
using Common.Providers.Users;
using Common.Updaters.Activities.Critics;
using Common.Updaters.Notes;
using Common.Updaters.Users;
using Common.Updaters._Series;
using Evrifen.Service.Utilities;
using Unity;
using Unity.Resolution;

namespace Common.Core.Users.Critics.Likes
{
    public class SeasonCriticLiker : CriticLiker, ISeasonCriticLiker
    {
        public void Like(string ownerCritic, string filmId, Guid criticId, string liker, string seasonId, bool toLike)
        {
            if (!Utility.IsObjectId(liker))
            {
                throw new NotSupportedException(nameof(liker));
            }
            if (!Utility.IsObjectId(ownerCritic))
            {
                throw new NotSupportedException(nameof(ownerCritic));
            }
            var film = Container.Resolve<ISeriesProvider>().GetSeriesId(filmId);
            if (film == null)
            {
                throw new Exception($"movie with {filmId} does longer exist");
            }
            var season = film.Seasons?.FirstOrDefault(a => a.Id == seasonId);
            if (season == null)
            {
                throw new Exception($"season with {seasonId} for {filmId} movie's does longer exist");
            }
            // The user is looked up after the season, so an unknown season is reported even when
            // the liker id is also unknown.
            var user = Container.Resolve<IUserProvider>().GetUserByIdentifier(liker);
            if (user == null)
            {
                throw new Exception($"user with {liker} does longer exist");
            }
            var criticBase = season.Critics?.FirstOrDefault(a => a.Id == criticId);
            if (criticBase == null)
            {
                throw new Exception($"critic {criticId} for season {seasonId} for movie {filmId} does longer exist");
            }
            var seriesLiked = Container.Resolve<ISeriesLikedAdderProvider>(new ParameterOverride("user", user))
                .GetSeries(film);
            var seasonLiked = Container.Resolve<ISeasonAdderProvider>().GetSeason(seriesLiked, season);
            var seasonCritic = Container.Resolve<ICriticAdderProvider>().GetCritic(seasonLiked, criticId);
            var likeBuilder = Container.Resolve<IElementLikeBuilder>();
            // The same likeBuilder instance writes both sides, so the user-side element and the
            // stored critic get the same toLike value.
            likeBuilder.BuildLike(seasonCritic, liker, toLike);
            Container.Resolve<IUserUpdater>().UpdateUser(user);
            likeBuilder.BuildLike(criticBase, liker, toLike);
            Container.Resolve<ISeriesUpdater>(EntityUpdaterType.Normal.ToString()).Update(film);
            if (toLike)
            {
                Container.Resolve<ILikeOnCritricSeasonActivityUpdater>(GetUserParameter(user))
                    .Add(ownerCritic, filmId, criticId, liker, seasonId);
            }
            else
            {
                // Removal is keyed by critic id and liker only, and the season and series ids are
                // not passed.
                Container.Resolve<ILikeOnCritricSeasonActivityUpdater>(GetUserParameter(user))
                    .Remove(criticId, liker);
            }
        }
    }
}
