/*
 * A movie document that adds a release date, a seance count, deep tags and subscribed users to
 * Film, together with the scoring and filtering helpers that search and suggestion code call on
 * it. GetPertinence combines counts of videos, photos and awards with a bonus for having a main
 * photo and a search pertinence that SetsearchPertinence must have stored beforehand. The
 * suggestion helpers read Film's categories, tags, photos, note and actors, and mostly treat null
 * collections as empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Common.Core.Search.Cache.Models;
using Common.SharedObject.Conversations.Subscribtions;
using Common.SharedObject.Persons;
using Evrifen.Service.Utilities;
using MongoDB.Bson.Serialization.Attributes;

namespace Common.SharedObject.Cinemas
{
    /// <summary>
    /// A movie
    /// </summary>
    [Serializable]
    [DataContract]
    [BsonIgnoreExtraElements]
    public class Cinema : Film, ICinemaBase, IMovieSuggestable, ISearcheable, IPertinence, ILevelItemSearchable
    {
        public Cinema()
        {
            DeepTags = new List<DeepTag>();
        }

        [DataMember]
        public DateTime ReleaseDate { get; set; }

        [DataMember]
        public int SeanceNumber { get; set; }

        [DataMember]
        public List<DeepTag> DeepTags { get; set; }

        [DataMember]
        public SubscribtionItems SubscribedUsers { get; set; }

        #region Implementation of ISearcheable and ILevelItemSearchable

        /// <summary>
        /// It has no DataMember attribute, so the data contract serializer leaves it out. Each unit
        /// of it weighs 1000 in GetPertinence, which lets search relevance outrank every other
        /// factor.
        /// </summary>
        private int _searchPertinence;

        public string GetPhoto()
        {
            return Photo;
        }

        public int GetPertinence()
        {
            // Example: 2 videos, 3 photos plus a main photo, 1 award and a search pertinence of 1
            // give 2*5 + 4*5 + 1*4 + 100 + 1000 = 1134. The main photo counts once in the photo
            // count and again for the 100.
            return (GetVideosCount() * 5) + (GetPhotosCount() * 5) + (GetAwardCount() * 4) + (Photo.IsNullOrEmpty() ? 0 : 100) + _searchPertinence * 1000;
        }

        public string GetDescription()
        {
            // DateTime.MinValue marks an unknown release date, and the year is then left out of
            // the text.
            var year = ReleaseDate != DateTime.MinValue ? ReleaseDate.Year : 0;
            if (HasDirectors())
            {
                var directors = Directors.Select(a => a.GetName()).ListToSentence();
                return year > 0 ? $"Film par {directors} ({year})" : $"Film par {directors}";
            }
            // With no directors and no known year, the description is an empty string.
            return year > 0 ? $"Film - {year}" : "";
        }

        public void SetsearchPertinence(int value)
        {
            _searchPertinence = value;
        }

        #endregion

        private int GetPhotosCount()
        {
            var count = 0;
            if (Photos != null && Photos.Any())
            {
                count += Photos.Count;
            }
            if (!Photo.IsNullOrEmpty())
            {
                count += 1;
            }
            return count;
        }

        private int GetVideosCount()
        {
            return Videos?.Count ?? 0;
        }

        private int GetAwardCount()
        {
            return Awards?.Count ?? 0;
        }

        #region Implementation of IMovieSuggestable

        public List<string> GetCategories()
        {
            // Categories with an empty name are dropped, and a null category list gives an empty
            // list.
            return Categories?.Where(a => !a.Name.IsNullOrEmpty()).Select(a => a.Name).ToList() ?? new List<string>();
        }

        public List<string> GetTags()
        {
            // When Tags is set, the list itself is returned, so changing the result also changes
            // the movie.
            return Tags ?? new List<string>();
        }

        public bool HasPromotionalPhoto()
        {
            return Photos != null && Photos.Any(a => !a.Image.IsNullOrEmpty());
        }

        public bool AreadyProjected()
        {
            // A movie with an unknown release date counts as not yet projected.
            return ReleaseDate != DateTime.MinValue && ReleaseDate <= DateTime.Now;
        }

        public bool HasMinSpectatorNote(int note)
        {
            return SpectatorNote >= note;
        }

        public bool HasActor(string link)
        {
            // Actors are matched by link, and an empty link matches nobody.
            return !link.IsNullOrEmpty() && Actors != null && Actors.Any(a => a.Link == link);
        }

        #endregion
    }
}
