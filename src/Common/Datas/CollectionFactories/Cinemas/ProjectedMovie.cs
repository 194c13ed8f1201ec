using System.Runtime.Serialization;
using Common.SharedObject;

namespace Common.Datas.CollectionFactories.Cinemas
{
    /// <summary>
    /// A movie projected in the cinemas: its link and how it is projected
    /// </summary>
    [DataContract]
    public class ProjectedMovie : Data
    {
        [DataMember]
        public string Link { get; set; }

        [DataMember]
        public MovieProjectedType Type { get; set; }
    }
}
