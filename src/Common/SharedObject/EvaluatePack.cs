/*
 * Serializable group of EvaluatedElement entries, the type Film keeps as LocalCritics;
 * EvaluateElements starts as an empty list.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Common.SharedObject
{
    [Serializable]
    [DataContract]
    public class EvaluatePack
    {
        public EvaluatePack()
        {
            EvaluateElements = new List<EvaluatedElement>();
        }

        [DataMember]
        public List<EvaluatedElement> EvaluateElements { get; set; }
    }
}
