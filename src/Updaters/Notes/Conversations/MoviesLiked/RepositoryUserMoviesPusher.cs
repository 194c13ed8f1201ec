/*
 * Adds, checks for or removes one MovieLiked in the user's movie list, and saves the user after
 * each change.
 */
using Common.SharedObject;
using Common.SharedObject.Conversations;
using Evrifen.Service.Utilities;
using System;
using System.Linq;

namespace Common.Updaters.Notes
{
    public class RepositoryUserMoviesPusher : RepositoryPusher
    {
        private readonly MovieLiked _movieLiked;

        public RepositoryUserMoviesPusher(UserConversations user, MovieLiked movieLiked) : base(
            user,
            movieLiked)
        {


            _movieLiked = movieLiked;
        }

        /// <summary>
        /// Adds only when no existing element has both the same link and the same Pattern, so an
        /// element with the same link but a different Pattern does not block the add. A duplicate
        /// returns without saving.
        /// </summary>
        public override void Push()
        {
            if (!User.Movies.Elements.All(
                a => a.GetLink() != _movieLiked.GetLink() ||
                     a.Pattern != _movieLiked.Pattern))
                return;


            User.Movies.Elements.Add(_movieLiked);
            Commit();
        }

        public override void Update()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Uses the same link-and-Pattern test as Push, so Push adds exactly when this returns
        /// false.
        /// </summary>
        public override bool AreadyExist()
        {
            return
                User.Movies.Elements.Any(
                    a => a.GetLink() == _movieLiked.GetLink() && a.Pattern == _movieLiked.Pattern);
        }

        public override void Remove()
        {
            User.Movies.RemoveElement(_movieLiked);
            Commit();
        }
    }
}
