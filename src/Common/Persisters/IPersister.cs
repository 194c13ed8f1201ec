/*
 * IsReady returns a bool; Persist takes no arguments and returns nothing.
 */
namespace Common.Persisters
{
    public interface IPersister
    {
        bool IsReady();

        void Persist();
    }
}
