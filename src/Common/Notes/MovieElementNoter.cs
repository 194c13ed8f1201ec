/*
 * Abstract base declaring note operations that subclasses implement: description, likes, comments
 * and nested comments, each addressed by an entity id and an element Guid. It holds the shared
 * Unity container and a logger for subclasses. Its helpers build ParameterOverride values so that
 * objects resolved from the container receive the user or logger.
 */
using System;
using Common.Containers;
using Common.SharedObject;
using NLog;
using Unity;
using Unity.Resolution;

namespace Common.Notes
{
    public abstract class MovieElementNoter : IMovieElementNoter
    {
        protected readonly IUnityContainer Container;
        protected readonly ILogger Logger;

        protected MovieElementNoter(ILogger logger)
        {
            Container = UnityContainerCommon.GetContainer();
            // The logger is stored as given, possibly null, unlike the finders, which fall back to
            // LogManager.
            Logger = logger;
        }

        protected static ParameterOverride GetUserParameter(object user)
        {
            // When passed to Resolve, this supplies the value for a constructor parameter named
            // user.
            return new ParameterOverride("user", user);
        }

        public ParameterOverride GetLoggerParam()
        {
            // This passes this noter's logger to a constructor parameter named logger on the
            // resolved type.
            return new ParameterOverride("logger", Logger);
        }

        public abstract void AddDescriptionToNote(string identifier, string entityId, Guid elementId, string description);

        public abstract void LikeNote(string entityId, Guid elementId, string liker, bool toLike);

        public abstract LocalComment AddCommentToNote(string entityId, Guid elementId, string commentator, string comment);

        public abstract void RemoveCommentFromNote(string entityId, Guid elementId, Guid commentId);

        public abstract void LikeComment(string entityId, Guid elementId, Guid commentId, string liker, bool tolike);

        public abstract LocalComment AddCommentToComment(string entityId, Guid elementId, Guid commentId, string commentator, string comment);

        public abstract void RemoveCommentFromComment(string entityId, Guid elementId, Guid commentParentId, Guid commentId);
    }
}
