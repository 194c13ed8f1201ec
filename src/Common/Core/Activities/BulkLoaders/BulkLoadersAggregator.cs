/*
 * Builds, for one batch of extractable elements, the set of entity loaders that the response
 * builders read from. For each of six entity kinds (user, movie, series, person, user ranking,
 * user post) it resolves an id extractor and a bulk loader from the shared Unity container. It
 * feeds the loader the ids that the extractor pulled from the batch. The six loaded loaders are
 * returned together, so a builder can look up any referenced entity by id without another query.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Containers;
using Common.Core.Activities.Extractors;
using Common.Core.Activities.Models;
using Common.Datas.CollectionFactories.Activities;
using Unity;

namespace Common.Core.Activities.BulkLoaders
{
    public class BulkLoadersAggregator : IBulkLoadersAggregator
    {
        /// <summary>
        /// Taken once in the constructor from the common static container accessor, and reused for
        /// every resolution.
        /// </summary>
        private readonly IUnityContainer _container;

        public BulkLoadersAggregator()
        {
            _container = UnityContainerCommon.GetContainer();
        }

        public IEnumerable<IEnititiesBulkLoader> GetLoaders(IEnumerable<IExtrableElement> elements)
        {
            if (elements == null)
            {
                throw new ArgumentNullException("elements");
            }
            // The batch is materialized once because six extractors each enumerate it. A lazy
            // sequence passed in would otherwise be re-run six times.
            var elementsList = elements.ToList();

            // Extractors are registered under ExtrableEntityType names and loaders under
            // ActivityEntityType names. Both names must exist in the container for every kind, or
            // Resolve throws before any loader is returned.
            var usersIdsExtractor = _container.Resolve<IEntityIdsExtractor>(ExtrableEntityType.User.ToString());
            var usersIds = usersIdsExtractor.GetEnityIds(elementsList);
            // The result of Load is what gets stored, so loading happens here, eagerly, for every
            // kind, whatever ids the extractor found.
            var usersLoader = _container.Resolve<IEnititiesBulkLoader>(ActivityEntityType.User.ToString()).Load(usersIds);

            var moviesIdsExtractor = _container.Resolve<IEntityIdsExtractor>(ExtrableEntityType.Movie.ToString());
            var moviesIds = moviesIdsExtractor.GetEnityIds(elementsList);
            var moviesLoader = _container.Resolve<IEnititiesBulkLoader>(ActivityEntityType.Movie.ToString()).Load(moviesIds);

            var seriesIdsExtractor = _container.Resolve<IEntityIdsExtractor>(ExtrableEntityType.Series.ToString());
            var seriesIds = seriesIdsExtractor.GetEnityIds(elementsList);
            var seriesLoader = _container.Resolve<IEnititiesBulkLoader>(ActivityEntityType.Series.ToString()).Load(seriesIds);

            var personsIdsExtractor = _container.Resolve<IEntityIdsExtractor>(ExtrableEntityType.Person.ToString());
            var personsIds = personsIdsExtractor.GetEnityIds(elementsList);
            var personsLoader = _container.Resolve<IEnititiesBulkLoader>(ActivityEntityType.Person.ToString()).Load(personsIds);

            var userRankingsIdsExtractor = _container.Resolve<IEntityIdsExtractor>(ExtrableEntityType.UserRanking.ToString());
            var userRankingsIds = userRankingsIdsExtractor.GetEnityIds(elementsList);
            var userRankingLoader = _container.Resolve<IEnititiesBulkLoader>(ActivityEntityType.UserRanking.ToString()).Load(userRankingsIds);

            var userPostsIdsExtractor = _container.Resolve<IEntityIdsExtractor>(ExtrableEntityType.UserPost.ToString());
            var userPostsIds = userPostsIdsExtractor.GetEnityIds(elementsList);
            var userPostsLoader = _container.Resolve<IEnititiesBulkLoader>(ActivityEntityType.UserPost.ToString()).Load(userPostsIds);

            // The list order (movies first, then users) differs from the load order.
            var loaders = new List<IEnititiesBulkLoader>()
            {
                moviesLoader,
                usersLoader,
                seriesLoader,
                personsLoader,
                userRankingLoader,
                userPostsLoader
            };

            return loaders;
        }
    }
}
