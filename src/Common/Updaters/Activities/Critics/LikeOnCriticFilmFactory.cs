/*
 * Turns a generic activity into a like-on-critic activity for a movie or a series, including who
 * liked it.
 */
using System;
using Common.Datas.CollectionFactories.Activities;

namespace Common.Updaters.Activities.Critics
{
    public class LikeOnCriticFilmFactory : ILikeOnCriticFilmFactory
    {
        /// <summary>
        /// Only LikeOnCriticMovie and LikeOnCriticSeries are accepted; filmId becomes MovieId or
        /// SeriesId, and userCritic names the critic's author while liker names the user who liked
        /// it.
        /// </summary>
        public ActivityData CreateData(ActivityData element, Guid criticId, string filmId, string userCritic, string liker,
            ICriticOnEnityType type)
        {
            switch (type)
            {
                case ICriticOnEnityType.LikeOnCriticMovie:
                    return new LikeOnCriticMovieData(element)
                    {
                        CriticId = criticId,
                        MovieId = filmId,
                        UserCritic = userCritic,
                        Liker = liker
                    };
                case ICriticOnEnityType.LikeOnCriticSeries:
                    return new LikeOnCriticSeriesData(element)
                    {
                        CriticId = criticId,
                        SeriesId = filmId,
                        UserCritic = userCritic,
                        Liker = liker
                    };
                // Any other enum value throws, including the critic-only types CriticOnMovie and
                // CriticOnSeries.
                default:
                    throw new InvalidOperationException(nameof(type));
            }
        }
    }
}
