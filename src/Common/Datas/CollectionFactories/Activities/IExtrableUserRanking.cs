/*
 * Adds a read-only string UserRankingId on top of IExtrableElement.
 */
namespace Common.Datas.CollectionFactories.Activities
{
    public interface IExtrableUserRanking:IExtrableElement
    {
        string UserRankingId { get; }

    }
}
