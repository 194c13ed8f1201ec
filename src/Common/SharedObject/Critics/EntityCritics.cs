using System;
using System.Runtime.Serialization;

namespace Common.SharedObject.Critics
{
    /// <summary>
    /// The critics that a commentator of a press site wrote on an entity
    /// </summary>
    [Serializable]
    [DataContract]
    public class EntityCritics
    {
    }
}
