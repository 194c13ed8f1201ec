/*
 * Contract for applying changes to a single ActiveEntity.
 */
using Common.Core.ActiveEntities.Models;

namespace Common.Updaters.ActiveEntities
{
    public interface IActiveEntityUpdater
    {
        void Update(ActiveEntity entity);
    }
}
