/*
 * Finds the user's favorite actors from the movies he noted. Every role noted FavoriteRoleDegree
 * or more makes its actor a favorite, and the actor is returned with each such movie and the note
 * of the role. Actors with more such movies come first, then those whose best note is higher.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Containers;
using Common.SharedObject;
using Common.SharedObject.Cinemas;
using Unity;

namespace Common.Suggestions.Movies.FavoritesActors
{
    public class FavoritesActorsBuider : IFavoritesActorsBuider
    {
        /// <summary>
        /// From this note (excellent, monumental) a role makes its actor one of the user's favorites
        /// </summary>
        private const int FavoriteRoleDegree = 3;

        private readonly IFilmBaseFactory _filmBaseFactory;

        public FavoritesActorsBuider()
        {
            // The film base factory is resolved from the shared Unity container, so it must be
            // registered before this builder is created.
            _filmBaseFactory = UnityContainerCommon.GetContainer().Resolve<IFilmBaseFactory>();
        }

        public IEnumerable<IActorWithMovieLiked> GetActors(IEnumerable<IMovieLinkable> movies)
        {
            if (movies == null)
            {
                throw new ArgumentNullException(nameof(movies));
            }

            // Movies with no Movie, and roles with no actor or a note under 3, are skipped. Roles
            // are grouped by actor link, or by actor id when the link is null, and the first role
            // of a group supplies the Actor. A movie that is not already a FilmBase is converted
            // by the factory. Example: actor A with roles noted 3 and 4 in two movies, and actor B
            // with one role noted 5, come out as A (2 movies), then B.
            return movies.Where(movie => movie?.Movie != null)
                .SelectMany(movie => movie.GetRoles()
                    .Where(role => role?.Actor != null && role.Degree >= FavoriteRoleDegree)
                    .Select(role => new { Movie = movie.Movie, Role = role }))
                .GroupBy(a => a.Role.Actor.Link ?? a.Role.Actor.Id)
                .Select(group => new ActorWithMovieLiked
                {
                    Actor = group.First().Role.Actor,
                    Movies = group.Select(a => new ActorWithMovieLikedItem
                    {
                        Movie = a.Movie as FilmBase ?? (FilmBase)_filmBaseFactory.Create(a.Movie),
                        Degree = a.Role.Degree
                    }).ToList()
                })
                .OrderByDescending(a => a.Movies.Count)
                .ThenByDescending(a => a.Movies.Max(b => b.Degree))
                .Cast<IActorWithMovieLiked>()
                .ToList();
        }
    }
}
