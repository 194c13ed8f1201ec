/*
 * Suggests users for someone to connect with, ranked by how many favourite categories, tags and
 * movies they share with the given lists. The user, their contacts and their subscriptions are
 * excluded, and users scoring zero are dropped. The one-argument overload builds the lists from
 * the user's own favourites.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Containers;
using Common.Exceptions;
using Common.SharedObject.Conversations;
using Evrifen.Service.Utilities;
using Unity;

namespace Common.Providers.Users
{
    public class ContactSuggestionProvider : IContactSuggestionProvider
    {
        /// <summary>
        /// From this degree (excellent, monumental) a movie, a category or a tag is one of the user's favorites
        /// </summary>
        private static readonly List<int> FavoritesDegrees = new List<int> { 3, 4, 5 };

        private readonly IUnityContainer _container;

        public ContactSuggestionProvider()
        {
            _container = UnityContainerCommon.GetContainer();
        }

        public IEnumerable<UserConversations> Suggest(string userid, List<string> categories, List<string> tags, List<string> movies)
        {
            var user = GetUser(userid);

            // The user's own id is included so that they are never suggested to themselves.
            var known = new List<string> { user.Id };
            known.AddRange(user.Contacts?.Users ?? new List<string>());
            known.AddRange(user.Subscribtions?.Users?.Subscriptions ?? new List<string>());

            var categoriesLiked = Lower(categories);
            var tagsLiked = Lower(tags);
            // Movie ids are compared as given, while categories and tags are lower-cased so that
            // matching ignores case.
            var moviesLiked = movies?.Where(a => !Utility.IsNullOrEmpty(a)).ToList() ?? new List<string>();

            // With nothing to match, every score would be zero, so the full user scan is skipped.
            if (!categoriesLiked.Any() && !tagsLiked.Any() && !moviesLiked.Any())
                return new List<UserConversations>();

            // Score = shared categories + shared tags + shared movies; for example, 2 categories,
            // 0 tags and 1 movie give 3. Ties keep GetAllUsers order, because OrderByDescending is
            // stable.
            return _container.Resolve<IUserProvider>().GetAllUsers()
                .Where(a => !known.Contains(a.Id))
                .Select(a => new
                {
                    User = a,
                    Pertinence = Lower(GetFavorites(a.CategoriesLikedForMovies)).Count(categoriesLiked.Contains) +
                                 Lower(GetFavorites(a.TagsLikedForMovies)).Count(tagsLiked.Contains) +
                                 GetFavoritesMovies(a).Count(moviesLiked.Contains)
                })
                .Where(a => a.Pertinence > 0)
                .OrderByDescending(a => a.Pertinence)
                .Select(a => a.User)
                .ToList();
        }

        public IEnumerable<UserConversations> Suggest(string userid)
        {
            var user = GetUser(userid);

            // GetUser runs again inside the other overload, which makes a second provider lookup.
            return Suggest(user.Id, GetFavorites(user.CategoriesLikedForMovies), GetFavorites(user.TagsLikedForMovies),
                GetFavoritesMovies(user));
        }

        private UserConversations GetUser(string userid)
        {
            if (Utility.IsNullOrEmpty(userid))
                throw new ArgumentNullException(nameof(userid));

            var user = _container.Resolve<IUserProvider>().GetUserByIdentifier(userid);
            if (user == null)
                throw new UserNotExistException(userid);

            return user;
        }

        private static List<string> GetFavorites(ElementLikedEntities elements)
        {
            return elements?.GetElements(FavoritesDegrees) ?? new List<string>();
        }

        private static List<string> GetFavoritesMovies(UserConversations user)
        {
            // The smallest favourite degree serves as a threshold, so with 3, 4 and 5 any degree
            // of 3 or more qualifies, including values above 5.
            return (user.Movies?.Elements ?? new List<MovieLiked>())
                .Where(a => a.Degree >= FavoritesDegrees.Min())
                .Select(a => a.GetId())
                .Where(a => !Utility.IsNullOrEmpty(a))
                .Distinct()
                .ToList();
        }

        private static List<string> Lower(IEnumerable<string> elements)
        {
            // Nulls and empty strings are dropped and duplicates removed, so each shared item
            // counts once per candidate.
            return (elements ?? new List<string>())
                .Where(a => !Utility.IsNullOrEmpty(a))
                .Select(a => a.ToLower())
                .Distinct()
                .ToList();
        }
    }
}
