using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Common.SharedObject.Cinemas;
using MongoDB.Bson.Serialization.Attributes;

namespace Common.SharedObject.Award
{
    /// <summary>
    /// An award (festival, ceremony) of a person with its nominations and prizes
    /// </summary>
    [Serializable]
    [DataContract]
    [KnownType(typeof(AwardForPersonWithImage))]
    [BsonKnownTypes(typeof(AwardForPersonWithImage))]
    public class AwardForPerson : IPertinence
    {
        public AwardForPerson()
        {
            Items = new List<AwardItem>();
        }

        public AwardForPerson(AwardForPerson parent)
        {
            Name = parent.Name;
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
            return Items.Count(a => a.Status == AwardType.won) * 10 + Items.Count(a => a.Status == AwardType.appointed);
        }

        public override string ToString()
        {
            var items = Items == null ? string.Empty : string.Join(", ", Items.Select(a => a.ToString()));
            return $"{Name} : {items}";
        }
    }
}
