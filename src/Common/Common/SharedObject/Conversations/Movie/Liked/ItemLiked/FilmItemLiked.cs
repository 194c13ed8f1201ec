/*
 * A serializable liked item that adds an evaluation type to the shared liked-element base, with a
 * constructor that copies from a parent element.
 */
using System;
using System.Runtime.Serialization;

namespace Common.SharedObject.Conversations
{
    [DataContract]
    public class FilmItemLiked : ElementBaseLiked
    {
        public FilmItemLiked()
        {
        }

        public FilmItemLiked(ElementBaseLiked parent) : base(parent)
        {
        }

        [DataMember]
        public EvaluateElementType Type { get; set; }
    }
}
