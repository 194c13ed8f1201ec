/*
 * One typed group of notes inside an EvaluatePack: an EvaluateElementType and its EvaluatedItem
 * list, which starts empty for new instances.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Common.SharedObject
{
    [Serializable]
    [DataContract]
    public class EvaluatedElement
    {
        public EvaluatedElement()
        {
            Items = new List<EvaluatedItem>();
        }

        [DataMember]
        public EvaluateElementType Type { get; set; }

        [DataMember]
        public List<EvaluatedItem> Items { get; set; }
    }
}
