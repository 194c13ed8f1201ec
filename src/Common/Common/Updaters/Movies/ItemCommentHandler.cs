/*
 * Base for comment handlers. It takes the shared Unity container at construction and builds a
 * Unity override that supplies a constructor parameter named "user" during resolution.
 */
using Common.Containers;
using Unity;
using Unity.Resolution;

namespace Common.Updaters.Movies
{
    public abstract class ItemCommentHandler
    {
        protected readonly IUnityContainer Container;

        protected ItemCommentHandler()
        {
            this.Container = UnityContainerCommon.GetContainer();
        }

        protected ParameterOverride GetUserParameter(object user)
        {
            return new ParameterOverride("user", user);
        }
    }
}
