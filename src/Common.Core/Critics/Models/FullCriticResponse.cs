/*
 * Serializable view of one critic's page. It holds the critic user's conversation data, a
 * principal critic, a second critic and a list of further critics.
 */
using Common.SharedObject.Conversations;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Common.Core.Critics.Models
{
    [DataContract]
    public class FullCriticResponse
    {
        /// <summary>
        /// Critics starts empty so it can be filled with Add; the principal and second critics stay
        /// null until they are set.
        /// </summary>
        public FullCriticResponse()
        {
            Critics = new List<CriticItemResponse>();
        }

        [DataMember]
        public UserConversations CriticUser { get; set; }

        [DataMember]
        public CriticItemResponse PrincipalCritic { get; set; }

        [DataMember]
        public CriticItemResponse SecondCritic { get; set; }

        [DataMember]
        public List<CriticItemResponse> Critics { get; set; }
    }
}
