using System;
using System.Collections.Generic;
using System.Linq;
using Common.Containers;
using Common.Factories;
using Common.SharedObject;
using Unity;
using Common.SharedObject.Conversations;
using Common.SharedObject.ESeries;
using Common.SharedObject.PersonBases;
using Common.Updaters.Notes;

namespace Common.Core.Users.Critics
{
    /// <summary>
    /// Each adder here follows a get-or-create rule. It returns the existing child matching the
    /// key, or creates one, appends it to the parent's collection and returns it. Changes made by
    /// the caller therefore land on the parent. A null collection is created only when an item is
    /// added.
    /// </summary>
    public class CriticAdderProvider : ICriticAdderProvider
    {
        /// <summary>
        /// Retourne la critique à partir de son id
        /// </summary>
        /// <param name="criticable"></param>
        /// <param name="criticId"></param>
        /// <returns></returns>
        public ElementBaseLiked GetCritic(IUserFilmCriticable criticable, Guid criticId)
        {
            // Matched by critic Id. A new critic carries only the Id; the caller fills in the
            // rest.
            var item = criticable.Critics?.FirstOrDefault(a => a.Id == criticId);
            if (item == null)
            {
                item = new ElementBaseLiked { Id = criticId };
                if (criticable.Critics == null)
                    criticable.Critics = new List<ElementBaseLiked>();

                criticable.Critics.Add(item);
            }
            return item;
        }


    }

    /// <summary>
    /// Base for the adders that need factories; every instance takes the shared container.
    /// </summary>
    public abstract class IAdderProvider
    {
        protected readonly IUnityContainer Container;

        protected IAdderProvider()
        {
            Container = UnityContainerCommon.GetContainer();
        }
    }

    public class SeasonAdderProvider : IAdderProvider, ISeasonAdderProvider
    {
        /// <summary>
        /// Retourne la saison
        /// </summary>
        /// <param name="series"></param>
        /// <param name="season"></param>
        /// <returns></returns>
        public SeasonLiked GetSeason(SeriesLiked series, Season season)
        {
            // Matched on the liked season's Season.Id. The factory builds a new entry from the
            // season.
            var seasonLiked = series.SeasonLikeds?.FirstOrDefault(a => a.Season?.Id == season.Id);
            if (seasonLiked == null)
            {
                if (series.SeasonLikeds == null)
                    series.SeasonLikeds = new List<SeasonLiked>();
                seasonLiked = Container.Resolve<ISeasonLikedFactory>().Create(season);
                series.SeasonLikeds.Add(seasonLiked);
            }
            return seasonLiked;
        }
    }

    public class EpisodeAdderProvider : IAdderProvider, IEpisodeAdderProvider
    {
        /// <summary>
        /// Retourne l'épisode
        /// </summary>
        /// <param name="season"></param>
        /// <param name="episode"></param>
        /// <returns></returns>
        public EpisodeLiked GetEpisode(SeasonLiked season, Episode episode)
        {
            // Matched on the liked episode's Episode.Id.
            var episodeLiked = season.EpisodeLikeds?.FirstOrDefault(a => a.Episode?.Id == episode.Id);
            if (episodeLiked == null)
            {
                if (season.EpisodeLikeds == null)
                    season.EpisodeLikeds = new List<EpisodeLiked>();
                episodeLiked = Container.Resolve<IEpisodeLikedFactory>().Create(episode);
                season.EpisodeLikeds.Add(episodeLiked);
            }
            return episodeLiked;
        }
    }

    public class FilmRoleNoteAdderProvider : IAdderProvider, IFilmRoleNoteAdderProvider
    {
        /// <summary>
        /// Retourne le role à partir de l'épisode et du rôle et si existe pas alors il est crée
        /// </summary>
        /// <param name="episode"></param>
        /// <param name="id"></param>
        /// <param name="actor"></param>
        /// <returns></returns>
        public RoleLiked GetRoleLiked(IFilmNotable episode,Guid id,ActorBase actor)
        {
            var roleLiked = episode.Roles?.FirstOrDefault(a => a.Actor?.Id == actor.Id);
            if (roleLiked == null)
            {
                if (episode.Roles == null)
                    episode.Roles = new List<RoleLiked>();
                roleLiked = Container.Resolve<IRoleLikedFactory>().Create(id,actor);
                episode.Roles.Add(roleLiked);
            }
            return roleLiked;
        }

        /// <summary>
        /// Retourne le role à partir de l'épisode et du rôle mais avec la creation d'un id pour le role
        /// </summary>
        /// <param name="episode"></param>
        /// <param name="actor"></param>
        /// <returns></returns>
        public RoleLiked GetRoleLikedWithCreation(IFilmNotable episode, ActorBase actor)
        {
            var roleLiked = episode.Roles?.FirstOrDefault(a => a.Actor?.Id == actor.Id);
            if (roleLiked == null)
            {
                if (episode.Roles == null)
                    episode.Roles = new List<RoleLiked>();
                roleLiked = Container.Resolve<IRoleLikedFactory>().Create(actor);
                episode.Roles.Add(roleLiked);
            }
            return roleLiked;
        }
    }

    public class FilmCategoryNoteAdderProvider : IAdderProvider, IFilmCategoryNoteAdderProvider
    {
        /// <summary>
        /// Retourne l'item de création si existe pas alors il est crée à se sujet
        /// </summary>
        /// <param name="film"></param>
        /// <param name="id"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        public FilmItemLiked GetItem(IFilmNotable film,Guid id,EvaluateElementType type)
        {
            var item =
                film.LocalCritics?.Elements?
                    .FirstOrDefault(a => a.Type == type);
            if (item == null)
            {
                if (film.LocalCritics == null)
                    film.LocalCritics = new FilmLikedEvaluatePack();
                if (film.LocalCritics.Elements == null)
                    film.LocalCritics.Elements = new List<FilmItemLiked>();
                item = Container.Resolve<IFilmItemLikedFactory>().Create(id, type);
                film.LocalCritics.Elements.Add(item);
            }
            return item;
        }
    }

    public class CommentAdderProvider : ICommentAdderProvider, IItemLikedCommentAdderProvider
    {
        /// <summary>
        /// Retourne un commentaire et si existe pas alors il est crée avec l'id comment
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="comment"></param>
        public LocalComment GetComment(ICommentables parent, LocalComment comment)
        {
            var item = parent.Comments?.FirstOrDefault(a => a.Id == comment.Id);
            if (item == null)
            {
                if (parent.Comments == null)
                    parent.Comments = new List<LocalComment>();
                item = new LocalComment() { Id = comment.Id };
                parent.Comments.Add(item);
            }
            return item;
        }
    }
}
