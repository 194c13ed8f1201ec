/*
 * Extends Film with series data (creators, seasons, channels, status) and gathers participants and
 * photos across the series, its seasons and their episodes. It also feeds search through a
 * pertinence score built from media counts, a short French description, and ordinal name ordering
 * in CompareTo.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Linq;
using Common.Core.Search.Cache.Models;
using Common.SharedObject.Cinemas;
using Common.SharedObject.PersonBases;
using Evrifen.Service.Utilities;
using MongoDB.Bson.Serialization.Attributes;
using MoreLinq;
namespace Common.SharedObject.ESeries
{
    [Serializable]
    [DataContract]
    [BsonIgnoreExtraElements]
    public class Series : Film, IComparable, ISearcheable, IPertinence
    {
        public Series()
        {
            Creators = new List<Creator>();
            Seasons = new List<Season>();
            Channels = new List<Channel>();
            Photos = new List<PhotoWithPersons>();
        }
        [DataMember]
        public int? ProductionYear { get; set; }

        [DataMember]
        public List<Creator> Creators { get; set; }
        [DataMember]
        public FilmStatus Status { get; set; }

        [DataMember]
        public string Format { get; set; }

        [DataMember]
        public List<Season> Seasons { get; set; }

        [DataMember]
        public List<Channel> Channels { get; set; }

        /// <summary>
        /// Unions the film-level participants with season participants and episode participants,
        /// each of the latter two deduplicated by Id with MoreLinq DistinctBy. The outer Union
        /// removes only items equal under PersonBase equality. A null Seasons contributes empty
        /// lists.
        /// </summary>
        public override List<PersonBase> GetAllParticipants()
        {
            var allParticipants = base.GetAllParticipants();
            var participants = allParticipants.Union(Seasons?.SelectMany(a => a.GetAllParticipants()).DistinctBy(a=>a.Id).ToList() ?? new List<PersonBase>()).Union(Seasons?.SelectMany(a => a.Episodes).SelectMany(b=>b.GetAllParticipants()).DistinctBy(a => a.Id).ToList() ?? new List<PersonBase>()).ToList();
            return participants;
        }

        /// <summary>
        /// Works like GetAllParticipants without the DistinctBy on Id, so people repeated with the
        /// same Id but not equal as objects stay; Union still drops equal items.
        /// </summary>
        public List<PersonBase> GetAllParticipantsWithDuplicates()
        {
            var allParticipants = base.GetAllParticipants();
            var participants = allParticipants.Union(Seasons?.SelectMany(a => a.GetAllParticipants()).ToList() ?? new List<PersonBase>()).Union(Seasons?.SelectMany(a => a.Episodes).SelectMany(b => b.GetAllParticipants()).ToList() ?? new List<PersonBase>()).ToList();
            return participants;
        }

        public string GetPhoto()
        {
            return Photo;
        }

        /// <summary>
        /// Weights are 5 per video, 5 per photo, 4 per award, plus 100 when Photo is set. Example:
        /// 2 videos, 3 Photos plus a Photo (count 4) and 1 award give 10 + 20 + 4 + 100 = 134.
        /// </summary>
        public int GetPertinence()
        {            
            return (GetVideosCount() * 5) + (GetPhotosCount() * 5) + (GetAwardCount() * 4) +  (Photo.IsNullOrEmpty() ? 0 : 100);
        }

        /// <summary>
        /// Checks in order: directors with a positive year, directors alone, a positive year alone;
        /// otherwise returns an empty string.
        /// </summary>
        public string GetDescription()
        {
            if (HasDirectors())
            {
                if (ProductionYear != null && ProductionYear.Value > 0)
                {
                    return $"Série par {Directors.Select(a => a.GetName()).ListToSentence()} ({ProductionYear.Value})";
                }
            }
            if (HasDirectors())
            {
                return $"Série par {Directors.Select(a => a.GetName()).ListToSentence()}";
            }
            else if (ProductionYear != null && ProductionYear.Value > 0)
            {
                return $"Série - {ProductionYear.Value}";
            }
            return "";
        }

        public int GetPhotosCount()
        {
            int count = 0;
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

        public int GetVideosCount()
        {
            int count = 0;
            if (Videos != null && Videos.Any())
            {
                count += Videos.Count;
            }

            return count;
        }

        public int GetAwardCount()
        {
            int count = 0;
            if (Awards == null)
            {
                return count;
            }

            count += Awards.Count;
            return count;
        }


        /// <summary>
        /// Unions the series Photos with every season's photos, series photos first; returns null
        /// when Photos is null.
        /// </summary>
        public List<Photo> GetPhotos()
        {
            var photos = Seasons?.SelectMany(a => a.GetAllPhotos()).ToList() ?? new List<Photo>();
            var builder = Photos?.Union(photos).ToList();
            return builder;
        }

        /// <summary>
        /// A null argument sorts before this series and any non-Series throws. Otherwise names
        /// compare ordinally, so case and accents follow character codes.
        /// </summary>
        public int CompareTo(object obj)
        {
            if (obj == null)
            {
                return 1;
            }

            var other = obj as Series;
            if (other == null)
            {
                throw new Exception($"Exception occur when object try cast to {GetType()}.");
            }
            return String.CompareOrdinal(Name, other.Name);
        }
    }
}
