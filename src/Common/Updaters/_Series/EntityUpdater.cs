/*
 * Base for the updaters. It gives each one the shared Unity container, taken when it is
 * constructed.
 */
using Common.Containers;
using Unity;

namespace Common.Updaters._Series
{
    public abstract class EntityUpdater
    {
        protected readonly IUnityContainer Container;

        protected EntityUpdater()
        {
            Container = UnityContainerCommon.GetContainer();
        }
    }
}
