/*
 * Gives derived handlers an NLog logger and the shared Unity container, which the chained private
 * constructor sets before Logger is assigned.
 */
using Common.Containers;
using NLog;
using Unity;
using Unity.Lifetime;
using Unity.Resolution;
namespace Common.Core.Files.Recorders
{
    public abstract class FileLocalHandler
    {
        protected IUnityContainer Container;
        protected readonly ILogger Logger;

        protected FileLocalHandler(ILogger logger) : this()
        {
            Logger = logger;
        }

        private FileLocalHandler()
        {
            Container = UnityContainerCommon.GetContainer();
        }

        /// <summary>
        /// Lets a Resolve call hand this logger to a constructor parameter named "logger".
        /// </summary>
        public ParameterOverride GetLoggerParam()
        {
            return new ParameterOverride("logger", Logger);
        }
    }
}
