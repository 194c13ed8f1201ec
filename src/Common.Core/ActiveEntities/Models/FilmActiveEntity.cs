/*
 * Extends the critic-bearing entity with two more lists, CategoryCritics and RoleCritics; because
 * base constructors run first, a new instance starts with all five lists empty.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Common.SharedObject;

namespace Common.Core.ActiveEntities.Models
{
    [DataContract]
    public class FilmActiveEntity : CriticableActiveEntity
    {
        public FilmActiveEntity()
        {
            CategoryCritics = new List<EvaluatedElement>();
            RoleCritics = new List<EvaluatedElement>();
        }

        [DataMember]
        public List<EvaluatedElement> CategoryCritics { get; set; }

        [DataMember]
        public List<EvaluatedElement> RoleCritics { get; set; }
    }
}
