/*
 * An interface that declares no members, so implementing it requires nothing.
 */
namespace Common.SharedObject
{
    public interface IScriptedMedia
    {
    }
}
