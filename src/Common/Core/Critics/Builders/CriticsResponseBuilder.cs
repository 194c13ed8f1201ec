/*
 * Base class for critics builders that need to find critic authors, build a general critic item
 * and reduce users. It resolves these three services from Container once, in its constructor.
 */
using Common.Core.Activities.Reducers;
using NLog;
using Unity;

namespace Common.Core.Critics.Builders
{
    public abstract class CriticsResponseBuilder : CriticResponseBuilder
    {
        protected readonly IUserIdsFromCriticsFinder UserIdsFromCriticsFinder;
        protected readonly ICriticItemGeneralResponseBuilder CriticItemGeneralResponseBuilder;
        protected readonly IUserDataReducer UserDataReducer;

        protected CriticsResponseBuilder(ILogger logger) : base(logger)
        {
            UserIdsFromCriticsFinder = Container.Resolve<IUserIdsFromCriticsFinder>();
            CriticItemGeneralResponseBuilder = Container.Resolve<ICriticItemGeneralResponseBuilder>();
            UserDataReducer = Container.Resolve<IUserDataReducer>();
        }
    }
}
