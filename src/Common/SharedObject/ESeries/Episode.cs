/*
 * Holds one episode of a series as a serializable data contract: its descriptive fields, credited
 * people, photos, critiques, comments and likes. The constructor pre-creates most collections so
 * callers can add to them directly. Two helpers flatten the episode's people and photos for
 * callers that work across series, seasons and episodes.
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
    [KnownType(typeof(EpisodeWithUserGlobalNote))]
    public class Episode : IFilmActorable, IFilmBase, ICommentables, ILikeables, IFilmFullCriticable, IFilmCriticable, IFilmEvaluatable, IEntityPersonPhotos
    {
        /// <summary>
        /// Every list except Producers starts empty, and LocalCritics starts as a new pack.
        /// Producers stays null until assigned, which is why GetAllParticipants checks each list
        /// for null.
        /// </summary>
        public Episode()
        {
            Photos = new List<PhotoWithPersons>();
            Directors = new List<Director>();
            Writers = new List<Writer>();
            Actors = new List<Actor>();
            Critics = new List<EvaluatedItem>();
            Likes = new List<Like>();
            Comments = new List<LocalComment>();
            Categories = new List<CategoryBase>();
            LocalCritics = new EvaluatePack();
            Tags = new List<string>();
        }
        [DataMember]
        public string Id { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string Synopsis { get; set; }

        [DataMember]
        public int Position { get; set; }

        [DataMember]
        public DateTime ProductionDate { get; set; }

        [DataMember]
        public List<string> Tags { get; set; }

        [DataMember]
        public List<CategoryBase> Categories { get; set; }

        [DataMember]
        public DateTime BroadcastDate { get; set; }

        [DataMember]
        public int Duration { get; set; }

        [DataMember]
        public string Link { get; set; }

        [DataMember]
        public List<PhotoWithPersons> Photos { get; set; }

        [DataMember]
        public List<Director> Directors { get; set; }

        [DataMember]
        public List<Writer> Writers { get; set; }

        [DataMember]
        public List<Producer> Producers { get; set; }
        [DataMember]
        public DateTime? CreationDate { get; set; }

        [DataMember]
        public List<Actor> Actors { get; set; }

        [DataMember]
        public List<EvaluatedItem> Critics { get; set; }

        [DataMember]
        public List<LocalComment> Comments { get; set; }

        [DataMember]
        public List<Like> Likes { get; set; }

        [DataMember]
        public EvaluatePack LocalCritics { get; set; }

        /// <summary>
        /// Builds a new list in the order actors, producers, directors, skipping any list that is
        /// null or empty; writers are not included. Example: 2 actors, null producers and 1
        /// director give 3 entries, actors first.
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
        /// Casts each PhotoWithPersons to its Photo base into a new list, so callers that only know
        /// Photo can read an episode's photos.
        /// </summary>
        public List<Photo> GetAllPhotos()
        {
            return Photos.Cast<Photo>().ToList();
        }
    }
}
