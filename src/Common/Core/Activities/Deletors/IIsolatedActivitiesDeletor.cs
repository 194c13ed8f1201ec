/*
 * Contract for a parameterless deletion of isolated activities that returns nothing.
 */
namespace Common.Core.Activities.Deletors
{
    public interface IIsolatedActivitiesDeletor
    {
        void Delete();
    }
}
