/*
 * Base class that turns stored activity records into response objects, resolving a builder for
 * each activity type from the shared Unity container. Every subclass constructor runs through the
 * private constructor first, so the container and a resolved user provider exist before the logger
 * is set. GetLocalActivityDatas gets loaders for the whole batch once. It then resolves a builder
 * named after each item's Type, passing the logger, the item and the loaders as constructor
 * overrides, and keeps the non-null responses in input order.
 */
using System.Collections.Generic;
using Common.Containers;
using Common.Core.Activities.BulkLoaders;
using Common.Core.Activities.Builders;
using Common.Core.Activities.Models;
using Common.Datas.CollectionFactories.Activities;
using Common.Providers.Users;
using NLog;
using Unity;
using Unity.Resolution;

namespace Common.Core.Activities
{
    public abstract class ActivitiesBuilder
    {
        protected readonly ILogger Logger;
        protected readonly IUserProvider UserProvider;
        public readonly IUnityContainer Container;

        private ActivitiesBuilder()
        {
            Container = UnityContainerCommon.GetContainer();
            UserProvider = Container.Resolve<IUserProvider>();
        }


        protected ActivitiesBuilder(ILogger logger) : this()
        {
            Logger = logger;
        }

        protected List<ActivityResponse> GetLocalActivityDatas(List<ActivityData> activities)
        {
            if (activities == null)
            {
                throw new System.ArgumentNullException(nameof(activities));
            }

            var list = new List<ActivityResponse>();
            // Loaders are built once from the full list and shared by every per-item builder, so
            // each item does not trigger its own load.
            var loaders = Container.Resolve<IBulkLoadersAggregator>().GetLoaders(activities);
            foreach (var item in activities)
            {
                // The registration name is the string form of item.Type, so every activity type
                // needs a builder registered under that exact name.
                var response = Common.Containers.UnityContainerCommon.GetContainer().Resolve<IActivityResponseBuilder>(item.Type.ToString(),
                        new ParameterOverride("logger", Logger),
                        new ParameterOverride("activity", item), new ParameterOverride("loaders", loaders))
                    .CreateActivityResponse();
                // A null response means the builder produced nothing for this item, so the result
                // can be shorter than the input.
                if (response != null)
                {
                    list.Add(response);
                }
            }

            return list;
        }
    }
}
