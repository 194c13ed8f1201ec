/*
 * A movie copy that also carries the global note computed from one user's liked entry.
 */
using System.Runtime.Serialization;

namespace Common.SharedObject.Cinemas
{
    [DataContract]
    public class MovieWithUserGlobalNote : Cinema
    {
        [DataMember]
        public double GlobalNote { get; set; }
    }
}
