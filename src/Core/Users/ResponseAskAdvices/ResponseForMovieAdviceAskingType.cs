/*
 * Serializable answers to an advice request: Recommend, NoRecommend or NoSeen.
 */
using System.Runtime.Serialization;

namespace Common.Core.Users.ResponseAskAdvices
{
    [DataContract]
    public enum ResponseForMovieAdviceAskingType
    {
        [EnumMember]
        Recommend,
        [EnumMember]
        NoRecommend,
        [EnumMember]
        NoSeen
    }
}
