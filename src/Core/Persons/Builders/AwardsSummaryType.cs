/*
 * Serializable award summary kinds valued 0, 1 and, explicitly, 3; no member has the value 2.
 */
using System.Runtime.Serialization;

namespace Common.Core.Persons.Builders
{
    [DataContract]
    public enum AwardsSummaryType
    {
        [EnumMember]
        AwardAppointedCount,
        [EnumMember]
        AwardWonCount,
        [EnumMember]
        AwardWon = 3
    }
}
