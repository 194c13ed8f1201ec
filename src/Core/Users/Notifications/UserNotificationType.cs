/*
 * Serializable notification kinds: AskAdviceForMovie, ResponseForMovieAdviceAsking and
 * AdviseMovieTo.
 */
using System.Runtime.Serialization;

namespace Common.Core.Users.Notifications
{
    [DataContract]
    public enum UserNotificationType
    {
        [EnumMember]
        AskAdviceForMovie,
        [EnumMember]
        ResponseForMovieAdviceAsking,
        [EnumMember]
        AdviseMovieTo
    }
}
