using System;
using System.Runtime.Serialization;

namespace Common.SharedObject
{
    /// <summary>
    /// A video on demand offer with the image of its platform
    /// </summary>
    [Serializable]
    [DataContract]
    public class VodWithImage : Vod
    {
        [DataMember]
        public string Image { get; set; }
    }
}
