/*
 * A data-contract result holding up to four typed lists of search hits, used to group matches by
 * kind for serialization.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Common.SharedObject;

namespace Common.Providers.Searches
{
    [DataContract]
    public class GroupedSearchEntities
    {
        /// <summary>
        /// All four lists start empty, so callers such as SearchGroupEntities can Add straight
        /// away, and unused groups serialize as empty lists rather than null.
        /// </summary>
        public GroupedSearchEntities()
        {
            Movies=new List<Data>();
            Series = new List<Data>();
            Persons=new List<Data>();
            Users=new List<Data>();
        }
        [DataMember]
        public List<Data> Movies { get; set; }
        [DataMember]
        public List<Data> Series { get; set; }
        [DataMember]
        public List<Data> Persons { get; set; }
        [DataMember]
        public List<Data> Users { get; set; }
    }
}
