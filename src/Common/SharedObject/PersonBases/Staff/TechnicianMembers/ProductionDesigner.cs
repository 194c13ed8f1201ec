/*
 * A TechnicianMember subtype with no members, distinguished only by its type.
 */
using System;
using System.Runtime.Serialization;

namespace Common.SharedObject.PersonBases.TechnicianMembers
{
    [Serializable]
    [DataContract]
    public class ProductionDesigner : TechnicianMember
    {
    }
}
