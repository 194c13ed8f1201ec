/*
 * Merges an actor list read in memory into the stored list, in place. Each incoming actor is
 * matched to a stored actor, whose writable properties are then overwritten, except the id and the
 * ignored types, so its notes and comments survive. Unmatched incoming actors are added as they
 * are. Stored actors left unmatched are kept only if they carry evaluated items.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.SharedObject.PersonBases;
using Evrifen.Service.Utilities;

namespace Common.Updaters._Series
{
    public class ActorsDataCopier : DataCopier, IActorsDataCopier
    {
        public void Copy(List<Actor> memoryActors, List<Actor> databaseActors)
        {
            if (memoryActors == null) throw new ArgumentNullException(nameof(memoryActors));

            if (databaseActors == null) throw new ArgumentNullException(nameof(databaseActors));

            var actors = new List<Actor>();

            foreach (var memoryActor in memoryActors)
            {
                // Actors already taken are excluded, so each stored actor matches at most one
                // incoming actor.
                var databaseActor = databaseActors.FirstOrDefault(a => !actors.Contains(a) && IsSameActor(memoryActor, a));

                if (databaseActor == null)
                {
                    actors.Add(memoryActor);
                    continue;
                }

                // Reflection reads the incoming actor's runtime type. A property missing on the
                // stored actor's type is skipped.
                foreach (var properties in memoryActor.GetType().GetProperties())
                {
                    if (properties.Name == nameof(Actor.Id)) continue;

                    if (IgnoredTypeList.GetList().Contains(properties.PropertyType)) continue;

                    if (!properties.CanWrite) continue;

                    databaseActor.GetType().GetProperty(properties.Name)?.SetValue(databaseActor, properties.GetValue(memoryActor, null), null);
                }

                actors.Add(databaseActor);
            }

            // Unmatched stored actors with no notes are dropped. Those with notes are appended
            // after the incoming order.
            actors.AddRange(databaseActors.Where(a => !actors.Contains(a) && a.EvaluateElement?.Items != null && a.EvaluateElement.Items.Any()));

            // The caller's list is refilled rather than replaced, so any reference held to it sees
            // the merge.
            databaseActors.Clear();
            databaseActors.AddRange(actors);
        }

        /// <summary>
        /// An incoming actor with an id is matched on the id alone. One without an id is matched on
        /// its link, and matches nothing when it has no link either.
        /// </summary>
        private static bool IsSameActor(Actor memoryActor, Actor databaseActor)
        {
            if (!memoryActor.Id.IsNullOrEmpty())
                return memoryActor.Id == databaseActor.Id;

            return !memoryActor.Link.IsNullOrEmpty() && memoryActor.Link == databaseActor.Link;
        }
    }
}
