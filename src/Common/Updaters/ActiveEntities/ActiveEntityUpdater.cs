/*
 * Saves an active entity: an entity without an id is added to the Mongo collection, and one with
 * an id is updated in place.
 */
using Common.Core.ActiveEntities.Models;
using Common.Datas;
using Evrifen.Service.Utilities;

namespace Common.Updaters.ActiveEntities
{
    public class ActiveEntityUpdater : IActiveEntityUpdater
    {
        public void Update(ActiveEntity entity)
        {
            if (Utility.IsNullOrEmpty(entity.Id))
            {
                MongoContext.Instance.ActiveEntities.Add(entity);
            }
            else
            {
                MongoContext.Instance.ActiveEntities.Update(entity);
            }
        }
    }
}
