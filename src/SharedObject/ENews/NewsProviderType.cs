/*
 * News providers, numbered implicitly with Allocine = 0 and CommeauCinema = 1.
 */
using System.Runtime.Serialization;

namespace Common.SharedObject.ENews
{
    [DataContract]
    public enum NewsProviderType
    {
        [EnumMember]
        Allocine,
        [EnumMember]
        CommeauCinema
    }
}
