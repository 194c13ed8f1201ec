/*
 * Declares an empty marker interface; implementing it adds no members or behavior.
 */
namespace Common.Core.Activities
{
    public interface IActivityEntityItem
    {
    }
}
