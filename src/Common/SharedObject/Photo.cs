/*
 * Describes an image by id, address, pixel height and width and date. It can be serialized both by
 * data contract and by the MongoDB driver, and both also accept the PhotoWithPersons subtype.
 */
using System;
using System.Runtime.Serialization;
using MongoDB.Bson.Serialization.Attributes;

namespace Common.SharedObject
{
    /// <summary>
    /// An image (its address and its size)
    /// </summary>
    [Serializable]
    [DataContract]
    [KnownType(typeof(PhotoWithPersons))]
    [BsonKnownTypes(typeof(PhotoWithPersons))]
    public class Photo
    {
        public Photo()
        {
        }

        /// <summary>
        /// Copies the five fields of another photo, so a subtype such as PhotoWithPersons can be
        /// built from a plain photo. A null parent throws NullReferenceException.
        /// </summary>
        public Photo(Photo parent)
        {
            Id = parent.Id;
            Image = parent.Image;
            Height = parent.Height;
            Width = parent.Width;
            Date = parent.Date;
        }

        [DataMember]
        public string Id { get; set; }

        [DataMember]
        public string Image { get; set; }

        [DataMember]
        public int Height { get; set; }

        [DataMember]
        public int Width { get; set; }

        [DataMember]
        public DateTime Date { get; set; }
    }
}
