/*
 * Turns a generic activity into a critic activity for a movie or a series, wrapping the given base
 * activity.
 */
using System;
using Common.Datas.CollectionFactories.Activities;

namespace Common.Updaters.Activities.Critics
{
    public class CriticOnFilmFactory : ICriticOnFilmFactory
    {
        /// <summary>
        /// Only the CriticOnMovie and CriticOnSeries values are accepted; filmId becomes MovieId or
        /// SeriesId accordingly. Any other value, including the like types, throws.
        /// </summary>
        public ActivityData CreateData(ActivityData element, Guid criticId, string filmId, string userCritic, ICriticOnEnityType type)
        {
            switch (type)
            {
                case ICriticOnEnityType.CriticOnMovie:
                    return new CriticOnMovieData(element)
                    {
                        CriticId = criticId,
                        MovieId = filmId,
                        UserCritic = userCritic
                    };
                case ICriticOnEnityType.CriticOnSeries:
                    return new CriticOnSeriesData(element)
                    {
                        CriticId = criticId,
                        SeriesId = filmId,
                        UserCritic = userCritic
                    };
                default:
                    throw new InvalidOperationException(nameof(type));
            }
        }
    }
}
