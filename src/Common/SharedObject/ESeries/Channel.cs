using System;
using System.Runtime.Serialization;

namespace Common.SharedObject.ESeries
{
    /// <summary>
    /// A channel that broadcasts a series
    /// </summary>
    [Serializable]
    [DataContract]
    public class Channel
    {
    }
}
