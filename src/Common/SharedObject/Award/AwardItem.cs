using System;
using System.Runtime.Serialization;

namespace Common.SharedObject.Award
{
    /// <summary>
    /// One nomination or one prize of an award: the category (or the year) and whether it was won
    /// </summary>
    [Serializable]
    [DataContract]
    public class AwardItem : IAward
    {
        [DataMember]
        public AwardType Status { get; set; }

        [DataMember]
        public string Value { get; set; }

        [DataMember]
        public int EditionNumber { get; set; }

        public override string ToString()
        {
            return $"{Status} {Value}";
        }
    }
}
