/*
 * Four kinds, critic or like on a critic, each for movies or series; passed to critic-on-film
 * updaters and factories.
 */
namespace Common.Updaters.Activities.Critics
{
    public enum ICriticOnEnityType
    {
        CriticOnMovie,
        CriticOnSeries,
        LikeOnCriticMovie,
        LikeOnCriticSeries
    }
}
