/*
 * Base for critic comment handlers: takes the shared Unity container at construction and builds
 * the override that feeds a user into resolved constructors.
 */
using Unity;
using Unity.Resolution;
using Common.Containers;

namespace Common.Core.Users.Critics.Comments
{
    public abstract class CriticCommentHandler
    {
        protected readonly IUnityContainer Container;

        protected CriticCommentHandler()
        {
            Container = UnityContainerCommon.GetContainer();
        }

        protected static ParameterOverride GetUserParameter(object user)
        {
            return new ParameterOverride("user", user);
        }
    }
}
