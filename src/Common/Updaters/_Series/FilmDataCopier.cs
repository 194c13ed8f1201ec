/*
 * Copies a film read in memory onto its stored version when both have the same id, by reflection
 * over the writable properties. Actor lists and ignored types are skipped there, and the actors
 * are merged by the actor copier instead.
 */
using System;
using System.Collections.Generic;
using Common.Containers;
using Common.SharedObject.Cinemas;
using Common.SharedObject.PersonBases;
using Unity;

namespace Common.Updaters._Series
{
    public class FilmDataCopier : DataCopier, IFilmDataCopier
    {
        public void Copy(IFilmActorable memoryFilm, IFilmActorable databaseFilm)
        {
            if (memoryFilm == null) throw new ArgumentNullException(nameof(memoryFilm));

            if (databaseFilm == null) throw new ArgumentNullException(nameof(databaseFilm));

            // Different ids make the call do nothing, so a stored film is never overwritten with
            // another film's data.
            if (memoryFilm.Id != databaseFilm.Id) return;

            foreach (var properties in memoryFilm.GetType().GetProperties())
            {
                if (properties.PropertyType == typeof(List<Actor>)) continue;

                if (IgnoredTypeList.GetList().Contains(properties.PropertyType)) continue;

                if (!properties.CanWrite) continue;

                databaseFilm.GetType().GetProperty(properties.Name)?.SetValue(databaseFilm, properties.GetValue(memoryFilm, null), null);
            }

            // A null incoming actor list leaves the stored actors as they are.
            if (memoryFilm.Actors == null) return;

            if (databaseFilm.Actors == null)
                databaseFilm.Actors = new List<Actor>();

            // The actor copier edits databaseFilm.Actors in place, which is why that list is
            // created first when missing.
            UnityContainerCommon.GetContainer().Resolve<IActorsDataCopier>().Copy(memoryFilm.Actors, databaseFilm.Actors);
        }
    }
}
