/*
 * Serializable list of the three collection loader kinds: Award, Vod and Category.
 */
using System.Runtime.Serialization;

namespace Common.Core.Note
{
    [DataContract]
    public enum CollectionLoaderType
    {
        [EnumMember]
        Award,
        [EnumMember]
        Vod,
        [EnumMember]
        Category
    }
}
