/*
 * Data-contract enum of three critic item kinds: general, category and role.
 */
using Common.SharedObject;
using Common.SharedObject.ESeries;
using System.Runtime.Serialization;

namespace Common.Core.Critics.Models
{
    [DataContract]
    public enum CriticItemType
    {
        [EnumMember]
        General, [EnumMember]
        Category, [EnumMember]
        Role
    }
}
