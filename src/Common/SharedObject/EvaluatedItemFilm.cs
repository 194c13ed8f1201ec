/*
 * An evaluated item that also records an element type; the copy constructor hands the parent to
 * the base and does not set Type itself.
 */
using System;
using System.Runtime.Serialization;

namespace Common.SharedObject
{
    [Serializable]
    [DataContract]
    public class EvaluatedItemFilm : EvaluatedItem
    {
        public EvaluatedItemFilm()
        {
        }

        public EvaluatedItemFilm(EvaluatedItem parent) : base(parent)
        {
        }

        [DataMember]
        public EvaluateElementType Type { get; set; }
    }
}
