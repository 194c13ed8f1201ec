/*
 * Two DataContract kinds of noted element: Category (0) and Actor (1).
 */
using System.Runtime.Serialization;

namespace Common.Notes
{
    [DataContract]
    public enum ElementNoterType
    {
        [EnumMember]
        Category,
        [EnumMember]
        Actor
    }
}
