using System;
using System.Runtime.Serialization;

namespace Common.SharedObject.Award
{
    /// <summary>
    /// An award of a person with the image of the award
    /// </summary>
    [Serializable]
    [DataContract]
    public class AwardForPersonWithImage : AwardForPerson
    {
        public AwardForPersonWithImage()
        {
        }

        public AwardForPersonWithImage(AwardForPerson parent) : base(parent)
        {
        }

        [DataMember]
        public string Image { get; set; }
    }
}
