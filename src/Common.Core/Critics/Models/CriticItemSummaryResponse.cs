/*
 * Serializable figures for one summary row: a note value, with the counts of noters and critics
 * behind it.
 */
using System.Runtime.Serialization;

namespace Common.Core.Critics.Models
{
    [DataContract]
    public class CriticItemSummaryResponse
    {

        [DataMember]
        public double Note { get; set; }

        [DataMember]
        public int NotersCount { get; set; }

        [DataMember]
        public int CriticsCount { get; set; }
    }
}
