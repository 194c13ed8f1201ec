/*
 * Holds a lightweight, serializable person record shared by staff types such as Actor, Director
 * and Writer. Those types are registered as known types so that a PersonBase member can carry
 * them. The class gives the Data base its name, link and image, treats records as equal by
 * FullName, and scores pertinence for search using a weight set through SetsearchPertinence.
 */
using System;
using System.Runtime.Serialization;
using Common.SharedObject.Cinemas;
using Common.SharedObject.Persons;
using Evrifen.Service.Utilities;

namespace Common.SharedObject.PersonBases
{
    [Serializable]
    [DataContract]
    [KnownType(typeof (Creator))]
    [KnownType(typeof (Writer))]
    [KnownType(typeof (Producer))]
    [KnownType(typeof (Director))]
    [KnownType(typeof (Actor))]
    [KnownType(typeof (ActorBase))]
    public class PersonBase : Data, IEquatable<PersonBase>, ILinkable, IPertinence, ILevelItemSearchable
    {
        public PersonBase()
        {
        }

        /// <summary>
        /// Copies each public property of the parent's runtime type onto the property of the same
        /// name here, skipping names this type lacks. A Director built from an Actor therefore
        /// drops Role.
        /// </summary>
        public PersonBase(PersonBase parent)
        {
            foreach (var property in parent.GetType().GetProperties())
            {
                var propertyInfo = GetType().GetProperty(property.Name);
                propertyInfo?.SetValue(this, property.GetValue(parent, null), null);
            }
        }

        [DataMember]
        public string FullName { get; set; }
        [DataMember]
        public string FirstName { get; set; }
        [DataMember]
        public string LastName { get; set; }
        [DataMember]
        public string Photo { get; set; }
        [DataMember]
        public string Link { get; set; }

        public bool IsComplete()
        {
            // A record is complete only when Id, FullName and Link are all non-empty; Photo and
            // the counts are not checked.
            return !Id.IsNullOrEmpty() && !FullName.IsNullOrEmpty() && !Link.IsNullOrEmpty();
        }

        public int FilmsCount { get; set; }
        public int PhotosCount { get; set; }
        public int VideosCount { get; set; }

        public override string GetName()
        {
            return FullName?.Replace("&amp;", "&");
        }
        public override string GetLink() {
            return Link.IsNullOrEmpty() ? string.Empty : Link;
        }
        public override string GetImage()
        {
            return Photo;
        }

        /// <summary>
        /// Records are equal when FullName matches exactly, whatever their Id; two null names also
        /// match.
        /// </summary>
        public bool Equals(PersonBase other)
        {
            if (other == null)
                return false;
            if (ReferenceEquals(this, other))
                return true;
            return string.Equals(FullName, other.FullName);
        }

        /// <summary>
        /// Photo and video counts only score when FilmsCount is positive. Example: 2 films, 1
        /// photo, 0 videos, a Photo set and a search weight of 1 give 40 + 0 + 20 + 100 + 2000 =
        /// 2160.
        /// </summary>
        public virtual int GetPertinence()
        {
            var pertinence = 0;
            if (FilmsCount > 0)
                pertinence += PhotosCount*40;
            if (FilmsCount > 0)
                pertinence += VideosCount*30;
            if (FilmsCount > 0)
                pertinence += FilmsCount*10;
            if (!Photo.IsNullOrEmpty())
                pertinence += 100;
            pertinence += _searchPertinence*2000;
            return pertinence;
        }

        #region Implementation of ISearchable

        private int _searchPertinence;

        public void SetsearchPertinence(int value)
        {
            _searchPertinence = value;
        }

        public override string ToString()
        {
            return GetName()+" - "+Photo +String.Format(" - pertinence : {0}", GetPertinence());
        }

        #endregion
    }
}
