/*
 * Serializable result of CriticResponseBuilder.Build, holding one global summary and a list of
 * band summaries.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Common.Core.Critics.Models
{
    [DataContract]
    public class CriticsSummaryResponse
    {
        /// <summary>
        /// ItemCritics starts as an empty list so builders can call Add on it without a null check.
        /// </summary>
        public CriticsSummaryResponse()
        {
            ItemCritics = new List<CriticItemSummaryResponse>();
        }

        [DataMember]
        public CriticItemSummaryResponse GlobalCritic { get; set; }

        [DataMember]
        public List<CriticItemSummaryResponse> ItemCritics { get; set; }
    }
}
