using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Common.SharedObject.Conversations
{
    /// <summary>
    /// The persons the user liked or commented
    /// </summary>
    [Serializable]
    [DataContract]
    public class PersonLikedEntities
    {
        public PersonLikedEntities()
        {
            Elements = new List<PersonLiked>();
        }

        [DataMember]
        public List<PersonLiked> Elements { get; set; }
    }
}
