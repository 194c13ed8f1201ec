using Common.Containers;
using Common.Providers.Searches;
using Common.Updaters.Searches;
using Evrifen.Service.Utilities;
using Unity;

namespace Common.Core.Search.Cache.Models
{
    /// <summary>
    /// Class that represent a builder of Searched entities
    /// </summary>
    public class SearchedEntityBuilder : ISearchedEntityBuilder
    {
        #region Private fields

        /// <summary>
        /// To manage the updater of a searched entity
        /// </summary>
        private readonly ISearchedEntityUpdater _entityUpdater;

        /// <summary>
        /// To manage the factory of a searched entity
        /// </summary>
        private readonly ISearchedEntityFactory _entityFactory;

        /// <summary>
        /// To manage the provider of a searched entity
        /// </summary>
        private readonly ISearchedEntityProvider _searchedEntityProvider;

        #endregion

        #region Constructors

        /// <summary>
        /// To initialize an instance
        /// </summary>
        public SearchedEntityBuilder()
        {
            // All three services come from the shared container when the builder is constructed.
            var container = UnityContainerCommon.GetContainer();
            _entityUpdater = container.Resolve<ISearchedEntityUpdater>();
            _entityFactory = container.Resolve<ISearchedEntityFactory>();
            _searchedEntityProvider = container.Resolve<ISearchedEntityProvider>();
        }

        #endregion

        #region Public methods

        /// <summary>
        /// To build and update a searched entity
        /// </summary>
        /// <param name="searcheable">The entity to be update or created</param>
        /// <param name="type">The type of the searcheable</param>
        public void Build(ISearcheable searcheable, SearchedEntityType type)
        {
            // The entity is looked up by the searcheable's id. When none is stored, a new one is
            // created from the searcheable's current values.
            var dbSEntity = _searchedEntityProvider.GetSearchedEntityByEntityId(searcheable.GetId())  ??
                            _entityFactory.Create(searcheable.GetId(),
                                searcheable.GetName(),
                                type,
                                searcheable.GetPhoto(), searcheable.GetPertinence(), searcheable.GetDescription());
            // The factory leaves Id unset, so a non-empty Id marks a stored entity. Only photo,
            // pertinence and description are refreshed, and Name and Type keep their values from
            // creation.
            if (!string.IsNullOrEmpty(dbSEntity.Id))
            {
                dbSEntity.Photo = searcheable.GetPhoto();
                dbSEntity.Pertinence = searcheable.GetPertinence();
                dbSEntity.Description = searcheable.GetDescription();
            }
            // Both new and refreshed entities go through the same Update call.
            _entityUpdater.Update(dbSEntity);
        }

        #endregion
    }
}
