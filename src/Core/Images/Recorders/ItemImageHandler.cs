/*
 * Base for image handlers that gives subclasses the shared Unity container and a logger. The
 * protected constructor chains to the private one, so both fields are set.
 */
using Common.Containers;
using NLog;
using Unity;
using ILogger = NLog.ILogger;

namespace Common.Core.Images.Recorders
{
    public abstract class ItemImageHandler
    {
        protected readonly ILogger Logger;
        protected readonly IUnityContainer Container;

        private ItemImageHandler()
        {
            var container = UnityContainerCommon.GetContainer();
            Container = container;
        }

        protected ItemImageHandler(ILogger logger)
            : this()
        {
            Logger = logger;
        }
    }
}
