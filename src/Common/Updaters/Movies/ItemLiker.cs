/*
 * Base class that gives derived types the shared Unity container and a helper for resolving types
 * that need a specific user.
 */
using Common.Containers;
using Unity;
using Unity.Resolution;

namespace Common.Updaters.Movies
{
    public abstract class ItemLiker
    {
        protected readonly IUnityContainer  Container;
        protected ItemLiker()
        {
            Container = UnityContainerCommon.GetContainer();
        }
        /// <summary>
        /// Resolve calls given this override supply the object as the constructor parameter named
        /// "user".
        /// </summary>
        protected ParameterOverride GetUserParameter(object user)
        {
            return new ParameterOverride("user" ,user );
        }
    }
}
