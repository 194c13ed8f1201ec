/*
 * Abstract base that gives subclasses the shared Unity container and an IUserProvider, resolved
 * from that container when the base constructor runs.
 */
using Common.Containers;
using Common.Providers.Users;
using Unity;

namespace Common.Core.Activities.Deletors
{
    public abstract class ActivityDeletor
    {
        protected readonly IUnityContainer Container = UnityContainerCommon.GetContainer();
        protected readonly IUserProvider UsersProvider;


        protected ActivityDeletor()
        {
            UsersProvider = Container.Resolve<IUserProvider>();
        }
    }
}
