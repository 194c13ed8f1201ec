using System.Collections.Generic;
using System.Runtime.Serialization;
using AutoMapper;
using Common.SharedObject;
using Common.SharedObject.Cinemas;
using Common.SharedObject.Conversations;
using Common.SharedObject.ESeries;
using Evrifen.Service.Utilities;
using MoreLinq;

namespace Common.Core.Note.MovieUserNotes.Models
{
    /// <summary>
    /// Class that represent a Note response of a user for a movie
    /// </summary>
    [DataContract]
    public class UserMovieNoteResponse
    {
        /// <summary>
        /// Initialize the instance of the class
        /// </summary>
        public UserMovieNoteResponse()
        {
            // Notes is created here so builders can append to it directly.
            Notes = new List<SharedObject.EvaluatedItem>();
        }

        /// <summary>
        /// To manage the movie entity that own the notes
        /// </summary>
        [DataMember]
        public Cinema Movie { get; set; }

        /// <summary>
        /// To manage the user entity that own the notes
        /// </summary>
        [DataMember]
        public UserConversations User { get; set; }

        /// <summary>
        /// To manage the notes of the movie for the user
        /// </summary>
        [DataMember]
        public List<EvaluatedItem> Notes { get; set; }
    }

    /// <summary>
    /// Class that represent a movie response item for a user
    /// </summary>
    [DataContract]
    public class UserMovieNoteItemResponse
    {
        /// <summary>
        /// To manage a movie entity register on the system
        /// </summary>
        [DataMember]
        public Cinema Movie { get; set; }

        /// <summary>
        /// To manage a user entity register on the system
        /// </summary>
        [DataMember]
        public UserConversations User { get; set; }

        /// <summary>
        /// To manage the note of the movie entity
        /// </summary>
        [DataMember]
        public EvaluatedItem Note { get; set; }
    }

    /// <summary>
    /// Class that represent a user note response for a episode
    /// </summary>
    [DataContract]
    public class UserEpisodeNoteResponse
    {
        /// <summary>
        /// To initialize the instance of the class
        /// </summary>
        public UserEpisodeNoteResponse()
        {
            // Same as the movie response: Notes is never null on a new instance, so builders can
            // append without checking.
            Notes = new List<SharedObject.EvaluatedItem>();
        }

        /// <summary>
        /// To manage the series entity for the episode
        /// </summary>
        [DataMember]
        public Series Series { get; set; }

        /// <summary>
        /// To manage the season entity
        /// </summary>
        [DataMember]
        public Season Season { get; set; }

        /// <summary>
        /// To manage the episode entity
        /// </summary>
        [DataMember]
        public Episode Episode { get; set; }

        /// <summary>
        /// To manage the user entity
        /// </summary>
        [DataMember]
        public UserConversations User { get; set; }

        /// <summary>
        /// To manage the notes of the episode
        /// </summary>
        [DataMember]
        public List<EvaluatedItem> Notes { get; set; }

    }

    /// <summary>
    /// Class that represent a user episode note item response
    /// </summary>
    [DataContract]
    public class UserEpisodeNoteItemResponse
    {
        /// <summary>
        /// To manage the series entity
        /// </summary>
        [DataMember]
        public Series Series { get; set; }

        /// <summary>
        /// To manage the season entity
        /// </summary>
        [DataMember]
        public Season Season { get; set; }

        /// <summary>
        /// To manage the episode entity
        /// </summary>
        [DataMember]
        public Episode Episode { get; set; }

        /// <summary>
        /// To manage the user entity
        /// </summary>
        [DataMember]
        public UserConversations User { get; set; }

        /// <summary>
        /// To manage the note of the episode
        /// </summary>
        [DataMember]
        public EvaluatedItem Note { get; set; }
    }

    /// <summary>
    /// Class that represent a user note response of a series
    /// </summary>
    [DataContract]
    public class UserSeriesNoteResponse
    {
        /// <summary>
        /// To manage the series entity
        /// </summary>
        [DataMember]
        public Series Series { get; set; }

        /// <summary>
        /// To manage the user entity
        /// </summary>
        [DataMember]
        public UserConversations User { get; set; }

        /// <summary>
        /// To manage the note of the user
        /// </summary>
        [DataMember]
        public EvaluatedItem Note { get; set; }
    }

    /// <summary>
    /// Class that represent a user note response of a season
    /// </summary>
    [DataContract]
    public class UserSeasonNoteResponse
    {
        /// <summary>
        /// To manage the series entity of the season
        /// </summary>
        [DataMember]
        public Series Series { get; set; }

        /// <summary>
        /// To manage the season entity
        /// </summary>
        [DataMember]
        public Season Season { get; set; }

        /// <summary>
        /// To manage the user entity
        /// </summary>
        [DataMember]
        public UserConversations User { get; set; }

        /// <summary>
        /// To manage the note of the user
        /// </summary>
        [DataMember]
        public EvaluatedItem Note { get; set; }
    }
}
