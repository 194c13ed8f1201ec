using System;

namespace Common.Core.Search.Cache.Models
{
    /// <summary>
    /// Class that represent a factory of SearchedEntity
    /// </summary>
    public class SearchedEntityFactory : ISearchedEntityFactory
    {
        #region Public methods

        /// <summary>
        /// Method that allow to create a new SearchedEntity instance
        /// </summary>
        /// <param name="entityId">The entity id for the SearchedEntity</param>
        /// <param name="name">The name of the SearchedEntity</param>
        /// <param name="type">The type of the SearchedEntity</param>
        /// <param name="photo">The photo of the SearchedEntity</param>
        /// <param name="pertinence">The pertinence of the SearchedEntity</param>
        /// <param name="description">The description of the SearchedEntity</param>
        /// <returns>Instance with the result</returns>
        public SearchedEntity Create(string entityId, string name, SearchedEntityType type, string photo, int pertinence, string description)
        {
            // Id is left unset on purpose. SearchedEntityBuilder relies on an empty Id to tell a
            // new entity from a stored one.
            return new SearchedEntity
            {
                EntityId = entityId,
                Name = name,
                Type = type,
                Photo = photo,
                Pertinence = pertinence,
                Description = description,
                CreatedDate = System.DateTime.Now
            };
        }

        #endregion
    }
}
