/*
 * Builds or loads a liked role for one movie actor and attaches it to the user's liked movies.
 * Build resolves its finders and factories from the shared Unity container and chooses a new or
 * stored entry by elementId. It then finds or creates the user's liked-movie entry. The role and
 * the movie are added only when their links are new, and the user is changed in place.
 */
using Common.Containers;
using Common.Factories;
using Common.Notes.Patterns;
using Common.Providers.Persons;
using Common.SharedObject.Cinemas;
using Common.SharedObject.Conversations;
using Common.SharedObject.PersonBases;
using Evrifen.Service.Utilities;
using NLog;
using System;
using System.Linq;
using Unity;
using Unity.Resolution;

namespace Common.Notes
{
    public class RoleLikedBuilder : IRoleLikedBuilder
    {
        private readonly ILogger _logger;
        private readonly IPersonsProvider _personsProvider;
        public RoleLikedBuilder(ILogger logger)
        {
            // A null logger falls back to this class's own logger.
            _logger = logger ?? LogManager.GetCurrentClassLogger();
            _personsProvider = new PersonsProvider();
        }

        public RoleLiked Build(
           UserConversations user,
           Guid? elementId,
           Cinema movie,
           int degree,
           string pattern,
           string actorLink)
        {
            if (user == null)
            {
                throw new ArgumentNullException("user");
            }

            if (movie == null)
            {
                throw new ArgumentNullException("movie");
            }

            var container = UnityContainerCommon.GetContainer();
            var roleLikedFinder = container.Resolve<IItemLikedFinder>(ItemLikedFinderType.UserRoleLiked.ToString(), new ParameterOverride("user", user));

            var actor = new MoviePersonFinder(movie).FindActor(actorLink);

            // With no elementId, a fresh entry is made from degree, pattern and the found actor;
            // otherwise the stored entry for this movie link and id is reused.
            ElementBaseLiked elementBaseLiked = !elementId.HasValue
                ? container.Resolve<IRoleLikedFactory>().Create(degree, pattern, actor)
                : roleLikedFinder.Find(movie.Link, elementId.Value);

            var movieLikedByUserFinder = container.Resolve<IMovieLikedByUserFinder>(new ParameterOverride("logger", _logger));

            MovieLiked movieLiked = movieLikedByUserFinder.Find(user, movie.Id)
                                    ?? container.Resolve<IMovieLikedFactory>().Create(movie);

            // All is true on an empty list, so a new liked movie takes its first role, while a
            // repeated actor link adds nothing.
            if (movieLiked.Roles.All(a => a.Person.Link != actorLink))
            {
                var roleLiked = elementBaseLiked as RoleLiked;

                // A person with an empty id gets it from the persons store by link; when no person
                // is found, the id stays empty.
                if (roleLiked != null && roleLiked.Person!=null
                    &&  roleLiked.Person.Id.IsNullOrEmpty())
                {
                    var person = _personsProvider.GetPersonByLink(roleLiked.Person.Link);
                    if (person != null) roleLiked.Person.Id = person.Id;
                }

                movieLiked.Roles.Add(elementBaseLiked as RoleLiked);
            }

            if (user.Movies.Elements.All(a => a.GetLink() != movie.GetLink()))
            {
                user.Movies.Elements.Add(movieLiked);
            }

            return elementBaseLiked as RoleLiked;
        }
    }
}
