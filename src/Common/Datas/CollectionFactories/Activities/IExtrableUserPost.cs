/*
 * Adds a read-only string UserPostId on top of IExtrableElement.
 */
namespace Common.Datas.CollectionFactories.Activities
{
    public interface IExtrableUserPost: IExtrableElement
    {
        string UserPostId { get; }
    }
}
