/*
 * Holds the address of a video.
 */
using System;
using System.Runtime.Serialization;
using Evrifen.Service.Utilities;

namespace Common.SharedObject
{
    /// <summary>
    /// A video (its address)
    /// </summary>
    [Serializable]
    [DataContract]
    public class Video
    {
        [DataMember]
        public string Link { get; set; }

        /// <summary>
        /// A video is reported complete only when the IsNullOrEmpty test on its address returns
        /// false.
        /// </summary>
        public bool IsComplete()
        {
            return !Link.IsNullOrEmpty();
        }
    }
}
