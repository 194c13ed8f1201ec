/*
 * Applies or withdraws one user's like on a critic attached directly to a series. After the two id
 * checks it loads the series, the user and the critic, throwing on any miss before writing. The
 * like is built on the element reached through the adder providers and on the series' own critic.
 * The user and series are saved in that order, and a film-critic activity is added or removed.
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
    public class SeriesCriticLiker : CriticLiker, IFilmCriticLiker
    {
        public void Like(string ownerCritic, string filmId, Guid criticId, string likerId, bool toLike)
        {
            if (!Utility.IsObjectId(likerId))
            {
                throw new NotSupportedException(nameof(likerId));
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
            var user = Container.Resolve<IUserProvider>().GetUserByIdentifier(likerId);
            if (user == null)
            {
                throw new Exception($"user with {likerId} does longer exist");
            }
            var criticBase = film.Critics?.FirstOrDefault(a => a.Id == criticId);
            if (criticBase == null)
            {
                // The message uses film.Id from the loaded series rather than the filmId argument.
                throw new Exception($"critic {criticId} for movie {film.Id} does longer exist");
            }
            var seriesLiked = Container.Resolve<ISeriesLikedAdderProvider>(new ParameterOverride("user", user))
                .GetSeries(film);
            // With no season or episode, the critic is taken straight from the series-level
            // result.
            var seriesCritic = Container.Resolve<ICriticAdderProvider>().GetCritic(seriesLiked, criticId);
            var likeBuilder = Container.Resolve<IElementLikeBuilder>();
            likeBuilder.BuildLike(seriesCritic, likerId, toLike);
            Container.Resolve<IUserUpdater>().UpdateUser(user);
            likeBuilder.BuildLike(criticBase, likerId, toLike);
            Container.Resolve<ISeriesUpdater>(EntityUpdaterType.Normal.ToString()).Update(film);
           
            if (toLike)
            {
                // The entry type ICriticOnEnityType.LikeOnCriticSeries is passed explicitly,
                // unlike the season and episode activity calls.
                Container.Resolve<ILikeOnCritricFilmActivityUpdater>(GetUserParameter(user))
                    .Add(ownerCritic, filmId, criticId, likerId, ICriticOnEnityType.LikeOnCriticSeries);
            }
            else
            {
                Container.Resolve<ILikeOnCritricFilmActivityUpdater>(GetUserParameter(user))
                    .Remove(criticId, likerId);
            }
        }
    }
}
