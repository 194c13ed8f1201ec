/*
 * Describes a person who comments, carrying their critics together with the site and language the
 * comments come from. The two-argument constructor chains to the parameterless one, so Critics
 * starts empty either way. Language stays null when no language is given.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Common.SharedObject.Critics;

namespace Common.SharedObject.PersonBases
{
    [Serializable]
    [DataContract]
    public class Commentator : PersonBase
    {
        public Commentator()
        {
            Critics = new List<EntityCritics>();
        }

        public Commentator(string sourceSite, CommentLanguage language) : this()
        {
            SiteSource = sourceSite;
            Language = language;
        }

        [DataMember]
        public List<EntityCritics> Critics { get; set; }
        [DataMember]
        public string SiteSource { get; set; }
        [DataMember]
        public CommentLanguage? Language { get; set; }
    }
}
