/*
 * Factory contract for likes on critics: CreateData receives an existing ActivityData element, the
 * critic id, film id, critic user, the liker and an ICriticOnEnityType, and returns an
 * ActivityData. Its signature differs from ICriticOnFilmFactory only by the extra liker argument.
 */
namespace Common.Updaters.Activities.Critics
{
    public interface ILikeOnCriticFilmFactory
    {
        Datas.CollectionFactories.Activities.ActivityData CreateData(Datas.CollectionFactories.Activities.ActivityData element, 
                                                                     System.Guid criticId,
                                                                     string filmId, 
                                                                     string userCritic, 
                                                                     string liker,
                                                                     ICriticOnEnityType type);
    }
}
