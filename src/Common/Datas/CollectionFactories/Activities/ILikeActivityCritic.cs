/*
 * Extends IActivityCritic with a read-only Liker string beside CriticId.
 */
namespace Common.Datas.CollectionFactories.Activities
{
    public interface ILikeActivityCritic:IActivityCritic
    {
        string Liker { get; }
    }
}
