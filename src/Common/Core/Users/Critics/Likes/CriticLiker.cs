/*
 * Base for the critic likers: holds the Unity container fetched once per instance and builds a
 * ParameterOverride binding any constructor parameter named user.
 */
using Unity;
using Unity.Resolution;
using Common.Containers;

namespace Common.Core.Users.Critics.Likes
{
    public abstract class CriticLiker
    {
        protected readonly IUnityContainer Container;

        protected CriticLiker()
        {
            Container = UnityContainerCommon.GetContainer();
        }

        protected static ParameterOverride GetUserParameter(object user)
        {
            return new ParameterOverride("user", user);
        }
    }
}
