/*
 * Serializable container of the user's SeriesLiked entries; the constructor starts Elements as an
 * empty list, so new instances can be appended to directly.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Common.SharedObject.Conversations
{
    /// <summary>
    /// The series of the user
    /// </summary>
    [Serializable]
    [DataContract]
    public class SeriesLikedEntities
    {
        public SeriesLikedEntities()
        {
            Elements = new List<SeriesLiked>();
        }

        [DataMember]
        public List<SeriesLiked> Elements { get; set; }
    }
}
