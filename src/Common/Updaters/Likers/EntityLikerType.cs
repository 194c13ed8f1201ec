/*
 * Four serializable liker targets; unlike EntityCommentHandlerType, this enum has no Comment
 * member.
 */
using System.Runtime.Serialization;

namespace Common.Updaters.Likers
{
    [DataContract]
    public enum EntityLikerType
    {
        [EnumMember]
        Movie,
        [EnumMember]
        Series,
        [EnumMember]
        Person,
        [EnumMember]
        News
    }
}
