using Common.Containers;
using Unity;

namespace Common.Updaters.Movies
{
    public abstract class ItemLiker
    {
        protected readonly IUnityContainer  Container;
        protected ItemLiker()
        {
            Container = UnityContainerCommon.GetContainer();
        }
        protected ParameterOverride GetUserParameter(object user)
        {
            return new ParameterOverride("user" ,user );
        }
    }
}
