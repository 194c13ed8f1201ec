/*
 * Factory contract: CreateData receives an existing ActivityData element together with the critic
 * id, film id, critic user and an ICriticOnEnityType, and returns an ActivityData; it uses the
 * same kind enum that ICriticOnFilmActivityUpdater.Add takes.
 */
namespace Common.Updaters.Activities.Critics
{
    public interface ICriticOnFilmFactory
    {
        Datas.CollectionFactories.Activities.ActivityData CreateData(Datas.CollectionFactories.Activities.ActivityData element, 
                                                                     System.Guid criticId, 
                                                                     string filmId, 
                                                                     string userCritic, 
                                                                     ICriticOnEnityType type);
    }
}
