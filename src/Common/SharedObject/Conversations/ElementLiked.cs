using System;
using System.Runtime.Serialization;

namespace Common.SharedObject.Conversations
{
    /// <summary>
    /// A tag or a category liked by the user, with the degree of his liking
    /// </summary>
    [Serializable]
    [DataContract]
    public class ElementLiked : IElementLiked
    {
        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public int Degree { get; set; }

        [DataMember]
        public string Image { get; set; }

        [DataMember]
        public string Pattern { get; set; }

        public bool HasThisDegree(int degree)
        {
            return Degree == degree;
        }

        public string GetName()
        {
            return Name;
        }
    }
}
