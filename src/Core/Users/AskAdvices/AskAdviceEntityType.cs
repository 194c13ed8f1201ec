/*
 * Serializable ask-advice entity kinds: Movie and Series.
 */
using System.Runtime.Serialization;

namespace Common.Core.Users.AskAdvices
{
    [DataContract]
    public enum AskAdviceEntityType
    {
        [EnumMember]
        Movie,
        [EnumMember]
        Series
    }
}
