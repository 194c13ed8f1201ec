/*
 * Comparison kinds applied to notes: equal, greater than, less than, or a value range.
 */
using System.Runtime.Serialization;

namespace Common.SharedObject
{
    [DataContract]
    public enum NoteOperatorEnum
    {
        [EnumMember]
        Equal,
        [EnumMember]
        GreatThan,
        [EnumMember]
        LessThan,
        [EnumMember]
        ValueRange
    }
}
