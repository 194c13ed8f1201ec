/*
 * Declares a marker interface with no members, so implementing it adds no behaviour.
 */
namespace Common.Datas.CollectionFactories.Activities
{
    public interface IExtrableElement
    {
    }
}
