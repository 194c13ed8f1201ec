/*
 * A serializable record of one like: who gave it and the date it was given.
 */
using System;
using System.Runtime.Serialization;

namespace Common.SharedObject
{
    [Serializable]
    [DataContract]
    public class Like
    {
        [DataMember]
        public string Liker { get; set; }

        [DataMember]
        public DateTime Date { get; set; }
    }
}
