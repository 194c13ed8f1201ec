/*
 * Base for awards of films and of persons: a name plus its list of AwardItem entries, scored by
 * GetPertinence for ranking.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Common.SharedObject.Cinemas;

namespace Common.SharedObject.Award
{
    /// <summary>
    /// An award (festival, ceremony) with its nominations and prizes, of a film or of a person
    /// </summary>
    [Serializable]
    [DataContract]
    public abstract class AwardBase : IPertinence
    {
        protected AwardBase()
        {
            Items = new List<AwardItem>();
        }

        protected AwardBase(AwardBase parent)
        {
            Name = parent.Name;
            // The copy shares the parent's Items list instead of cloning it, so adding to one list
            // also changes the other.
            Items = parent.Items;
        }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public List<AwardItem> Items { get; set; }

        public int GetPertinence()
        {
            if (Items == null)
            {
                return 0;
            }
            // A win weighs as much as ten nominations: 2 won items and 3 appointed items give 2*10
            // + 3 = 23. Items with any other status add nothing.
            return Items.Count(a => a.Status == AwardType.won) * 10 + Items.Count(a => a.Status == AwardType.appointed);
        }
    }
}
