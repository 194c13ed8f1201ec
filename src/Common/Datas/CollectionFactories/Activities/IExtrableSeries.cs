/*
 * Adds a read-only string SeriesId on top of IExtrableElement.
 */
namespace Common.Datas.CollectionFactories.Activities
{
    public interface IExtrableSeries: IExtrableElement
    {
        string SeriesId { get; }

    }
}
