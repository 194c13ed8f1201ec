/*
 * Shared base for the movie, season and series critic handlers. The parameterless constructor
 * resolves the user provider, the user updater and both critic builders from the common container.
 * The logger constructor runs it first and only then sets Logger.
 */
using Common.Containers;
using Common.Providers.Users;
using Common.SharedObject.Conversations;
using Common.Updaters.Users;
using NLog;
using Unity;

namespace Common.Core.Critics
{
    public abstract class NoteCriticHandler
    {
        protected readonly IUserProvider UserProvider;
        protected readonly IUserUpdater UserUpdater;
        protected readonly IFilmCriticsBuilder CriticsBuilder;
        protected readonly IUserCriticsBuilder UserCriticsBuilder;

        protected Unity.IUnityContainer Container;
        protected ILogger Logger;

        protected NoteCriticHandler(ILogger logger): this()
        {
            Logger = logger;
        }

        protected NoteCriticHandler()
        {
            Container = UnityContainerCommon.GetContainer();
            UserProvider = Container.Resolve<IUserProvider>();
            UserUpdater = Container.Resolve<IUserUpdater>();
            CriticsBuilder = Container.Resolve<IFilmCriticsBuilder>();
            UserCriticsBuilder = Container.Resolve<IUserCriticsBuilder>();
        }

        /// <summary>
        /// Builds an override for a constructor parameter named user, so each resolved activity
        /// updater receives this specific user.
        /// </summary>
        protected static Unity.Resolution.ParameterOverride GetUserParameter(object user)
        {
            return new Unity.Resolution.ParameterOverride("user", user);
        }

        /// <summary>
        /// Passes this handler's logger into resolved file handlers through their logger parameter.
        /// Logger stays null if only the parameterless constructor ran.
        /// </summary>
        public Unity.Resolution.ParameterOverride GetLoggerParam()
        {
            return new Unity.Resolution.ParameterOverride("logger", Logger);
        }
    }
}
