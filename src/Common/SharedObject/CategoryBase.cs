using System;
using System.Runtime.Serialization;

namespace Common.SharedObject
{
    /// <summary>
    /// A category (genre) of a movie, a series or an episode
    /// </summary>
    [Serializable]
    [DataContract]
    public class CategoryBase
    {
        [DataMember]
        public string Name { get; set; }
    }
}
