using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Common.SharedObject.Cinemas;
using Common.Updaters.Notes;

namespace Common.SharedObject.Conversations
{
    /// <summary>
    /// A movie in the user's list: its pattern (to see, seen, favorite...), the history of its patterns,
    /// the user's notes on its categories and roles and his critics
    /// </summary>
    [Serializable]
    [DataContract]
    public class MovieLiked : ElementBaseLiked, IFilmNotable, IMovieLinkable, IUserFilmCriticable
    {
        /// <summary>
        /// The lists start empty. DataContractSerializer skips this constructor, so the getters
        /// below still guard against null.
        /// </summary>
        public MovieLiked()
        {
            Roles = new List<RoleLiked>();
            LocalCritics = new FilmLikedEvaluatePack();
            Critics = new List<ElementBaseLiked>();
            StatusHistoricalItems = new List<FilmLikedStatusHistoricalItem>();
        }

        [DataMember]
        public FilmBase Movie { get; set; }

        [DataMember]
        public List<RoleLiked> Roles { get; set; }

        [DataMember]
        public FilmLikedEvaluatePack LocalCritics { get; set; }

        [DataMember]
        public List<ElementBaseLiked> Critics { get; set; }

        [DataMember]
        public List<FilmLikedStatusHistoricalItem> StatusHistoricalItems { get; set; }

        /// <summary>
        /// The explicit implementation exposes Movie as IFilmBase to IMovieLinkable callers, while
        /// the public property keeps its FilmBase type.
        /// </summary>
        IFilmBase IMovieLinkable.Movie => Movie;

        /// <summary>
        /// Whether the user noted some categories of the movie
        /// </summary>
        public bool HasLocalNote()
        {
            return LocalCritics?.Elements != null && LocalCritics.Elements.Any();
        }

        public List<RoleLiked> GetRoles()
        {
            // The fallback list is not stored, so adding to it leaves Roles null.
            return Roles ?? new List<RoleLiked>();
        }

        public string GetLink()
        {
            // Null when no movie is set; GetId behaves the same way.
            return Movie?.Link;
        }

        public string GetId()
        {
            return Movie?.Id;
        }
    }
}
