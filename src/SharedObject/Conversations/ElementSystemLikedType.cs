/*
 * Serializable kinds of system-liked elements: Category = 0 and TagForMovies = 1.
 */
using System;
using System.Runtime.Serialization;

namespace Common.SharedObject.Conversations
{
    [Serializable]
    [DataContract]
    public enum ElementSystemLikedType
    {
        [EnumMember]
        Category,
        [EnumMember]
        TagForMovies
    }
}
