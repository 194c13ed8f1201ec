using System;
using System.Runtime.Serialization;

namespace Common.SharedObject.Conversations
{
    /// <summary>
    /// Base of the systems which hold the elements liked by the user (movies, tags, categories)
    /// </summary>
    [Serializable]
    [DataContract]
    public abstract class ElementsSystemLikedBase
    {
    }
}
