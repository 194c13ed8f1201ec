/*
 * DataContract enum whose EnumMember attributes let these five entity kinds be serialized by the
 * data contract serializer.
 */
using System.Runtime.Serialization;

namespace Common.Updaters.Comments
{
    [DataContract]
    public enum EntityCommentHandlerType
    {
        [EnumMember]
        Movie,
        [EnumMember]
        Series,
        [EnumMember]
        Person,
        [EnumMember]
        Comment,
        [EnumMember]
        News
    }
}
