/*
 * Resolves every registration of the shared Unity container, except the container's own, with one
 * set of named constructor overrides. It collects every failure instead of stopping at the first,
 * so a single run reports all broken registrations. The override objects are built inside the
 * loop, so each resolution gets its own user, activity and freshly generated ids.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Containers;
using Common.Core.Activities.BulkLoaders;
using Common.Core.Note;
using Common.Core.Users.Preferences;
using Common.Resources;
using Common.SharedObject;
using Common.SharedObject.Conversations.Subscribtions;
using Common.Datas.CollectionFactories.Activities;
using Common.SharedObject.Conversations;
using MongoDB.Bson;
using NLog;
using Unity;
using Unity.Resolution;
using Xunit;

namespace Common.Tests.Containers
{
    public class UnityContainerCommonTests
    {
        [Fact]
        public void EveryRegistrationResolvesWithTheOverridesItsCallersPass()
        {
            var container = UnityContainerCommon.GetContainer();
            var files = new Dictionary<string, string>
            {
                { CollectionLoaderType.Award.ToString(), FilesResources.Awards },
                { CollectionLoaderType.Vod.ToString(), FilesResources.Vods },
                { CollectionLoaderType.Category.ToString(), FilesResources.Categories },
            };

            var failures = new List<string>();
            foreach (var registration in container.Registrations.Where(a => a.RegisteredType != typeof(IUnityContainer)))
            {
                // Unity matches a ParameterOverride by constructor parameter name, so a type uses
                // only the overrides whose names it declares and ignores the rest. The pathFile
                // value follows the registration name: a loader registered under the Vod name gets
                // the Vods file, and an unnamed or unlisted registration falls back to the Awards
                // file.
                var overrides = new ResolverOverride[]
                {
                    new ParameterOverride("user", new UserConversations { Id = ObjectId.GenerateNewId().ToString() }),
                    new ParameterOverride("logger", LogManager.GetCurrentClassLogger()),
                    new ParameterOverride("activity", new ActivityData()),
                    new ParameterOverride("loaders", new List<IEnititiesBulkLoader>()),
                    new ParameterOverride("items", new SubscribtionItems()),
                    new ParameterOverride("commentables", new LocalComment()),
                    new ParameterOverride("identifier", ObjectId.GenerateNewId().ToString()),
                    new ParameterOverride("type", PreferenceType.Category),
                    new ParameterOverride("pathFile", registration.Name != null && files.ContainsKey(registration.Name) ? files[registration.Name] : FilesResources.Awards),
                };
                try
                {
                    Assert.NotNull(container.Resolve(registration.RegisteredType, registration.Name, overrides));
                }
                catch (Exception ex)
                {
                    // GetBaseException reaches the innermost resolution error, and only the first
                    // line of its message is kept, so the final message has one line per broken
                    // registration together with its mapped type.
                    failures.Add($"{registration.RegisteredType.Name} '{registration.Name}' -> {registration.MappedToType.Name}: {ex.GetBaseException().Message.Split('\n')[0]}");
                }
            }

            Assert.True(failures.Count == 0, string.Join(Environment.NewLine, failures));
        }
    }
}
