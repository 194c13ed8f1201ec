/*
 * Looks up one ActiveEntity by its entity id string.
 */
using Common.Core.ActiveEntities.Models;

namespace Common.Providers.ActiveEntities
{
    public interface IActiveEntitiesProvider
    {
        ActiveEntity GetActiveEntityByEnitityId(string entityId);
    }
}
