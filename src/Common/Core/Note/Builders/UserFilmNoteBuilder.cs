using NLog;
using Unity;

namespace Common.Core.Note.Builders
{
    /// <summary>
    /// Class that represent a user film builder
    /// </summary>
    public abstract class UserFilmNoteBuilder
    {
        #region Protected fields

        /// <summary>
        /// Container with the dependency injection
        /// </summary>
        protected readonly IUnityContainer Container;

        /// <summary>
        /// To manage the logger instance
        /// </summary>
        protected readonly ILogger Logger;

        #endregion

        #region Private constructor

        /// <summary>
        /// To initialize instance with just container params
        /// </summary>
        private UserFilmNoteBuilder()
        {
            // Every derived builder gets its container from the shared UnityContainerCommon,
            // because the public constructors chain through this one.
            Container = Containers.UnityContainerCommon.GetContainer();
        }

        #endregion


        #region Protected constructors

        /// <summary>
        /// Constructor to initialize an instance
        /// </summary>
        /// <param name="logger">Instance of logger to store logs</param>
        protected UserFilmNoteBuilder(ILogger logger):this()
        {
            // The logger is stored as given. A null logger is not rejected here.
            Logger = logger;
        }

        #endregion
    }
}
