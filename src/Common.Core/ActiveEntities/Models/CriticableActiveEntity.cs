/*
 * Adds a list of critics (EvaluatedItem entries) to the base entity; the constructor gives new
 * instances an empty list alongside the inherited comments and likes.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Common.SharedObject;
using Common.Updaters.Notes;

namespace Common.Core.ActiveEntities.Models
{
    [DataContract]
    public class CriticableActiveEntity : ActiveEntity, IFilmCriticable
    {
        public CriticableActiveEntity()
        {
            Critics = new List<EvaluatedItem>();
        }

        [DataMember]
        public List<EvaluatedItem> Critics { get; set; }
    }
}
