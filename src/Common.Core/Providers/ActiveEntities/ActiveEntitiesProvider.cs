/*
 * Looks up the first active entity whose EntityId equals the given id in the Mongo store,
 * returning null when none matches.
 */
using Common.Core.ActiveEntities.Models;
using Common.Datas;
using System.Linq;

namespace Common.Providers.ActiveEntities
{
    public class ActiveEntitiesProvider : IActiveEntitiesProvider
    {
        public ActiveEntity GetActiveEntityByEnitityId(string entityId)
        {
            return MongoContext.Instance.ActiveEntities.GetCollectionQuery().FirstOrDefault(a => a.EntityId == entityId);
        }
    }
}
