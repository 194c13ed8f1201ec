/*
 * Copy takes two Actor lists, the memory list first, then the database list.
 */
using Common.SharedObject.PersonBases;
using System.Collections.Generic;

namespace Common.Updaters._Series
{
    public interface IActorsDataCopier
    {
        void Copy(List<Actor> memoryActors, List<Actor> databaseActors);
    }
}
