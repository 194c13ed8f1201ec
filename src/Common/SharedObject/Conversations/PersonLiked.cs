/*
 * Wraps a PersonBase as a liked element. GetLink forwards to the person's own link and gives null
 * while no person is set.
 */
using System;
using System.Runtime.Serialization;
using Common.SharedObject.PersonBases;

namespace Common.SharedObject.Conversations
{
    /// <summary>
    /// A person (actor, director...) the user liked or commented
    /// </summary>
    [Serializable]
    [DataContract]
    public class PersonLiked : ElementBaseLiked
    {
        public PersonLiked()
        {
        }

        public PersonLiked(PersonBase person) : this()
        {
            Person = person;
        }

        [DataMember]
        public PersonBase Person { get; set; }

        public string GetLink()
        {
            return Person?.GetLink();
        }
    }
}
