/*
 * An interface that declares no members, so implementing it adds no requirement.
 */
namespace Common.SharedObject.PersonBases
{
    public interface IGetListable
    {
    }
}
