using NLog;
using Unity;
using Unity.Resolution;

namespace Common.Core._Series.Episodes.Notes
{
    /// <summary>
    /// Class that represent a Noter
    /// </summary>
    public abstract class Noter
    {
        #region Protected fields

        /// <summary>
        /// To manage the container that will use in the request
        /// </summary>
        protected IUnityContainer Container;

        /// <summary>
        /// To manage the logger that will be use in the request
        /// </summary>
        protected ILogger Logger;

        #endregion

        #region Constructors

        /// <summary>
        /// To set the logger instance
        /// </summary>
        /// <param name="logger">Instance of Logger</param>
        protected Noter(ILogger logger):this()
        {
            // The container comes from the shared UnityContainerCommon through the chained private
            // constructor.
            Logger = logger;
        }


        /// <summary>
        /// To initialize the container
        /// </summary>
        private Noter()
        {
            Container = Containers.UnityContainerCommon.GetContainer();
        }

        #endregion

        #region Public methods


        /// <summary>
        /// Method that allow to get a param for a user
        /// </summary>
        /// <param name="user">The user that will be the param</param>
        /// <returns>The user param result</returns>
        protected static ParameterOverride GetUserParameter(SharedObject.Conversations.UserConversations user)
        {
            // The override name must match the "user" constructor parameter of the type being
            // resolved, or it is not applied.
            return new ParameterOverride("user", user);
        }

        /// <summary>
        /// To get a parameter of the logger
        /// </summary>
        /// <returns>The logger param result</returns>
        public ParameterOverride GetLoggerParam()
        {
            // The override name must match a "logger" constructor parameter, so resolved objects
            // share this noter's logger.
            return new ParameterOverride("logger", Logger);
        }

        #endregion
    }
}
