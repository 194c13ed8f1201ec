using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Common.SharedObject
{
    /// <summary>
    /// An image with the ids of the persons that appear on it
    /// </summary>
    [Serializable]
    [DataContract]
    public class PhotoWithPersons : Photo
    {
        public PhotoWithPersons()
        {
            Persons = new List<string>();
        }

        public PhotoWithPersons(Photo parent) : base(parent)
        {
            Persons = new List<string>();
        }

        [DataMember]
        public List<string> Persons { get; set; }
    }
}
