/*
 * Serializable data contract that pairs one evaluated item with the CriticItemType it is reported
 * under.
 */
using System;
using System.Runtime.Serialization;
using Common.SharedObject;

namespace Common.Core.Critics.Models
{
    [DataContract]
    public class CriticItemResponse
    {

        [DataMember]
        public EvaluatedItem Critic { get; set; }

        [DataMember]
        public CriticItemType Type { get; set; }

    }
}
