using System;
using System.Runtime.Serialization;

namespace Common.SharedObject.Cinemas
{
    /// <summary>
    /// A tag found in the texts about a movie, with the number of times it was found
    /// </summary>
    [Serializable]
    [DataContract]
    public class DeepTag
    {
        [DataMember]
        public string Label { get; set; }

        [DataMember]
        public int CountIteration { get; set; }
    }
}
