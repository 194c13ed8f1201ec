/*
 * Adds a read-only string MovieId on top of IExtrableElement.
 */
namespace Common.Datas.CollectionFactories.Activities
{
    public interface IExtrableMovie:IExtrableElement
    {
        string MovieId { get; }

    }
}
