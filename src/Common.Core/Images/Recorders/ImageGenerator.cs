/*
 * Base for image generators: the private constructor fetches the shared Unity container first,
 * then the protected one stores the logger that subclasses use.
 */
using Common.Containers;
using NLog;
using Unity;

namespace Common.Core.Images.Recorders
{
    public abstract class ImageGenerator
    {
        protected IUnityContainer Container;
        protected readonly ILogger Logger;
        protected ImageGenerator(ILogger logger) : this()
        {
            Logger = logger;
        }

        private ImageGenerator()
        {
            Container = UnityContainerCommon.GetContainer();
        }
    }
}
