/*
 * A serializable record describing a role, with its own Id, image, name, photos, description and
 * two dates. The constructor starts Photos empty, and dates that are never set stay
 * DateTime.MinValue.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Common.SharedObject.PersonBases
{
    [DataContract]
    public class RoleEntity
    {
        public RoleEntity()
        {
            Photos = new List<Photo>();
        }

        [DataMember]
        public string Id { get; set; }
        [DataMember]
        public string Photo { get; set; }
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public List<Photo> Photos { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public DateTime BirthDate { get; set; }
        [DataMember]
        public DateTime CreatedDate { get; set; }
    }
}
