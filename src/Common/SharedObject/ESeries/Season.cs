/*
 * Models one season of a series: its own metadata and media, credited people, critiques and the
 * list of its episodes. Participants are gathered from the season's own lists only, while photos
 * combine the season's photos with those of every episode. The constructor prepares every
 * collection except Writers, so callers can append to them directly while Writers may be null.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Linq;
using Common.SharedObject.Cinemas;
using Common.SharedObject.PersonBases;
using Common.Updaters.Notes;
namespace Common.SharedObject.ESeries
{
    [Serializable]
    [DataContract]
    public class Season : IScriptedMedia, IFilmCriticable, IFilmActorable, IFilmBase, ICommentables, ILikeables
    {
        public Season()
        {
            Episodes = new List<Episode>();
            Videos = new List<Video>();
            Photos = new List<PhotoWithPersons>();
            Actors = new List<Actor>();
            Directors = new List<Director>();
            Producers = new List<Producer>();
            Dvds = new List<Dvd>();
            Vods = new List<Vod>();
            Critics = new List<EvaluatedItem>();
            Comments = new List<LocalComment>();
            Likes = new List<Like>();
        }
        [DataMember]
        public string Id { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string Photo { get; set; }

        [DataMember]
        public FilmStatus Status { get; set; }

        [DataMember]
        public double Note { get; set; }

        [DataMember]
        public long Notants { get; set; }

        [DataMember]
        public int ProductionYear { get; set; }

        [DataMember]
        public DateTime ProductionDate { get; set; }

        [DataMember]
        public List<Episode> Episodes { get; set; }

        [DataMember]
        public int Position { get; set; }

        [DataMember]
        public string Link { get; set; }

        [DataMember]
        public List<Video> Videos { get; set; }

        [DataMember]
        public List<PhotoWithPersons> Photos { get; set; }

        [DataMember]
        public List<Actor> Actors { get; set; }

        [DataMember]
        public List<Director> Directors { get; set; }

        [DataMember]
        public List<Producer> Producers { get; set; }

        [DataMember]
        public List<Writer> Writers { get; set; }
        [DataMember]
        public List<Dvd> Dvds { get; set; }
        [DataMember]
        public List<Vod> Vods { get; set; }

        [DataMember]
        public List<EvaluatedItem> Critics { get; set; }

        [DataMember]
        public List<LocalComment> Comments { get; set; }

        [DataMember]
        public List<Like> Likes { get; set; }

        /// <summary>
        /// Uses the same gathering as an episode: actors, then producers, then directors, skipping
        /// null or empty lists. Episode participants are not included here.
        /// </summary>
        public List<PersonBase> GetAllParticipants()
        {
            var allParticipants = new List<PersonBase>();
            if (Actors != null && Actors.Any())
            {
                allParticipants.AddRange(Actors);
            }

            if (Producers != null && Producers.Any())
            {
                allParticipants.AddRange(Producers);
            }

            if (Directors != null && Directors.Any())
            {
                allParticipants.AddRange(Directors);
            }

            return allParticipants;
        }
        /// <summary>
        /// Flattens every episode's photos, then unions them with the season's own Photos, so
        /// duplicates under the photo type's equality appear once and season photos come first. A
        /// null Episodes contributes nothing. A null Photos yields an empty list even when episodes
        /// have photos.
        /// </summary>
        public List<Photo> GetAllPhotos()
        {
            var photos = Episodes?.SelectMany(a => a.GetAllPhotos()).ToList() ?? new List<Photo>();
            return Photos?.Union(photos).ToList() ?? new List<Photo>();
        }
        /// <summary>
        /// Example: a season named S1 with 10 episodes gives "S1 - 10 episodes"; Episodes must not
        /// be null.
        /// </summary>
        public override string ToString()
        {
            return $"{Name} - {Episodes.Count} episodes";
        }
    }
}
