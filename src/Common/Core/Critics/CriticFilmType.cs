/*
 * Data-contract enum that tells whether a critic targets a movie or a series.
 */
using System.Runtime.Serialization;

namespace Common.Core.Critics
{
    [DataContract]
    public enum CriticFilmType
    {
        [EnumMember]
        Movie, [EnumMember]
        Series
    }
}
