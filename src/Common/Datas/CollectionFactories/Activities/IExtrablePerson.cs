/*
 * Adds PersonId to IExtrableElement; unlike the sibling interfaces, it is settable.
 */
namespace Common.Datas.CollectionFactories.Activities
{
    public interface IExtrablePerson:IExtrableElement
    {
        string PersonId { get; set; }
    }
}
