/*
 * Shared model for movies and series. KnownType lets Cinema and Series be serialized where a Film
 * is declared. GetImage and HasDirectors answer simple questions about the film, and
 * GetAllParticipants flattens the four staff lists into one list of PersonBase.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Common.SharedObject.Award;
using Common.SharedObject.Cinemas;
using Common.SharedObject.ESeries;
using Common.SharedObject.PersonBases;
using Common.Updaters.Notes;
using Evrifen.Service.Utilities;
using MongoDB.Bson.Serialization.Attributes;

namespace Common.SharedObject
{
    /// <summary>
    /// Common base of the movies (Cinema) and of the series: the staff, the medias, the awards and the notes of the users
    /// </summary>
    [Serializable]
    [DataContract]
    [KnownType(typeof(Cinema))]
    [KnownType(typeof(Series))]
    [BsonIgnoreExtraElements]
    public class Film : CommonEntity, IFilmBase, IFilmActorable, IFilmFullCriticable, IFilmEvaluatable, IEntityPersonPhotos
    {
        /// <summary>
        /// The lists are created empty only for new instances; the methods below still treat each
        /// staff list as possibly null.
        /// </summary>
        public Film()
        {
            Actors = new List<Actor>();
            Directors = new List<Director>();
            Producers = new List<Producer>();
            Writers = new List<Writer>();
            Photos = new List<PhotoWithPersons>();
            Videos = new List<Video>();
            Awards = new List<AwardForFilm>();
            Critics = new List<EvaluatedItem>();
            LocalCritics = new EvaluatePack();
            Tags = new List<string>();
            Categories = new List<CategoryBase>();
        }

        [DataMember]
        public string Photo { get; set; }

        [DataMember]
        public string Synopsis { get; set; }

        [DataMember]
        public double SpectatorNote { get; set; }

        [DataMember]
        public List<Actor> Actors { get; set; }

        [DataMember]
        public List<Director> Directors { get; set; }

        [DataMember]
        public List<Producer> Producers { get; set; }

        [DataMember]
        public List<Writer> Writers { get; set; }

        [DataMember]
        public List<PhotoWithPersons> Photos { get; set; }

        [DataMember]
        public List<Video> Videos { get; set; }

        [DataMember]
        public List<AwardForFilm> Awards { get; set; }

        [DataMember]
        public List<EvaluatedItem> Critics { get; set; }

        /// <summary>
        /// Users' notes grouped by element type; EvaluateItemFinder searches this pack for category
        /// notes by Guid.
        /// </summary>
        [DataMember]
        public EvaluatePack LocalCritics { get; set; }

        [DataMember]
        public List<string> Tags { get; set; }

        [DataMember]
        public List<CategoryBase> Categories { get; set; }

        public override string GetImage()
        {
            // Gives an empty string instead of the stored value when IsNullOrEmpty reports no
            // photo, matching the Data default.
            return Photo.IsNullOrEmpty() ? string.Empty : Photo;
        }

        public bool HasDirectors()
        {
            return Directors != null && Directors.Any();
        }

        /// <summary>
        /// Order is actors, producers, directors, then writers, and null lists are skipped. A
        /// person in two lists appears twice, for example someone who both directs and writes. The
        /// method is virtual, so subtypes may override it.
        /// </summary>
        public virtual List<PersonBase> GetAllParticipants()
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

            if (Writers != null && Writers.Any())
            {
                allParticipants.AddRange(Writers);
            }

            return allParticipants;
        }
    }
}
