/*
 * A stored document that groups series under one classification type as a list of strings. BSON
 * fields with no matching property are ignored when it is read.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Common.SharedObject;
using MongoDB.Bson.Serialization.Attributes;

namespace Common.Datas.CollectionFactories._Series
{
    [Serializable]
    [DataContract]
    [BsonIgnoreExtraElements]
    public class SeriesClassification : Data
    {
        /// <summary>
        /// Series starts as an empty list, so a new instance can be appended to without a null
        /// check.
        /// </summary>
        public SeriesClassification()
        {
            Series = new List<string>();
        }

        [DataMember]
        public SeriesClassificationType Type { get; set; }

        [DataMember]
        public List<string> Series { get; set; }
    }
}
