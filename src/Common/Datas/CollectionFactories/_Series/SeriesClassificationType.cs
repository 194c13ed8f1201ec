/*
 * Classification kinds taken by ISeriesListProvider and ISeriesClassificationProvider; numbers are
 * explicit, so the default value 0 is TopAllTime and None is 4.
 */
using System.Runtime.Serialization;

namespace Common.Datas.CollectionFactories._Series
{
    [DataContract]
    public enum SeriesClassificationType
    {
        [EnumMember]
        TopAllTime=0,
        [EnumMember]
        TopNow=1,
        [EnumMember]
        TopNewMostExpected=2,
        [EnumMember]
        TopRenewedMostExpected=3,
        [EnumMember]
        None=4
    }
}
