/*
 * Manages comments and comment likes on a critic entry that belongs to a movie, and keeps two
 * copies of each change in step. One copy is the comment tree stored on the movie's critic. The
 * other is a mirror inside the acting user's own liked-movie data. Each method first resolves the
 * movie by id and the critic by Guid from its Critics list, then edits the movie copy through the
 * element builders and saves it with the Normal movie updater. It then obtains the user's movie
 * and critic entries, applies the same change there and saves the user. Only the top-level add and
 * remove also touch the commentator's activity feed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Containers;
using Common.Exceptions;
using Common.Factories;
using Common.Providers.Movies;
using Common.Providers.Users;
using Common.SharedObject;
using Common.SharedObject.Conversations;
using Common.Updaters._Series;
using Common.Updaters.Activities.Critics;
using Common.Updaters.Movies;
using Common.Updaters.Notes;
using Common.Updaters.Users;
using Evrifen.Service.Utilities;
using Unity;

namespace Common.Core.Users.Critics.Comments
{
    /// <summary>
    /// Every public method throws when the movie or the critic cannot be found, so nothing is saved
    /// for an unknown movie or critic.
    /// </summary>
    public class MovieCriticCommentHandler : CriticCommentHandler, IFilmCriticCommentHandler
    {
        /// <summary>
        /// Adds a top-level comment to a critic. The same LocalComment instance goes into the
        /// commentator's critic entry and into the movie's critic, so both copies carry one Id,
        /// which the activity record and a later Remove rely on.
        /// </summary>
        public LocalComment AddComment(string ownerCritic, string filmId, Guid criticId, string commentatorId, string comment)
        {
            // Both ids are checked with IsObjectId before any lookup. A bad id raises
            // NotSupportedException carrying the parameter name.
            if (!Utility.IsObjectId(commentatorId))
            {
                throw new NotSupportedException(nameof(commentatorId));
            }
            if (!Utility.IsObjectId(ownerCritic))
            {
                throw new NotSupportedException(nameof(ownerCritic));
            }
            var movie = Container.Resolve<IMoviesProvider>().GetMovieById(filmId);
            if (movie == null)
            {
                throw new Exception($"movie with {filmId} does longer exist");
            }
            // The critic owner is loaded only to confirm that it exists; afterwards its id is used
            // only in the activity record.
            var user = Container.Resolve<IUserProvider>().GetUserByIdentifier(ownerCritic);
            if (user == null)
            {
                throw new Exception($"user with {ownerCritic} does longer exist");
            }
            var commentator = Container.Resolve<IUserProvider>().GetUserByIdentifier(commentatorId);
            if (commentator == null)
            {
                throw new Exception($"user with {commentatorId} does longer exist");
            }
            // A null Critics list is handled like a missing critic and leads to the same
            // exception.
            var critic = movie.Critics?.FirstOrDefault(a => a.Id == criticId);
            if (critic == null)
            {
                throw new Exception($"critic {criticId} for movie {movie.Id} does longer exist");
            }
            // Fetches the movie and critic entries held in the commentator's data, which
            // UpdateUser later persists. The provider is resolved with the commentator's
            // parameter, so the lookup is tied to that user.
            var movieLike = Container.Resolve<IMovieLikedAdderProvider>(GetUserParameter(commentator)).GetMovie(movie);
            var criticLike = Container.Resolve<ICriticAdderProvider>().GetCritic(movieLike, criticId);
            var lComment = Container.Resolve<ICommentFactory>().CreateComment(commentatorId, comment);
            Container.Resolve<IElementCommentBuilder>().AddComment(criticLike, lComment);
            // The commentator is saved before the movie. If the movie update throws, the user's
            // copy has already been written.
            Container.Resolve<IUserUpdater>().UpdateUser(commentator);
            Container.Resolve<IElementCommentBuilder>().AddComment(critic, lComment);
            Container.Resolve<IMovieUpdater>(EntityUpdaterType.Normal.ToString()).Update(movie);
            var userParameter = GetUserParameter(commentator);
            // Logs the comment for the commentator with the critic, film, owner and comment ids,
            // tagged as a movie comment. This is the entry that Remove later deletes by comment
            // id.
            UnityContainerCommon.GetContainer().Resolve<ICommentOnCriticFilmActivityUpdater>(userParameter).Add(criticId, filmId, ownerCritic, lComment.Id, lComment.Commentator, CommentOnCriticFilmType.Movie);
            return lComment;
        }

        /// <summary>
        /// Removes a top-level comment. Only the critic's direct Comments are searched, so an id
        /// that belongs to a nested reply, or an unknown id, returns silently without saving
        /// anything.
        /// </summary>
        public void Remove(Guid id, string filmId, Guid criticId)
        {
            var movie = Container.Resolve<IMoviesProvider>().GetMovieById(filmId);
            if (movie == null)
            {
                throw new Exception($"movie with {filmId} dose longer exist");
            }
            var critic = movie.Critics?.FirstOrDefault(a => a.Id == criticId);
            if (critic == null)
            {
                throw new Exception($"critic {criticId} for movie {movie.Id} does longer exist");
            }
            var lComment = critic.Comments?.FirstOrDefault(a => a.Id == id);
            if (lComment == null) return;
            Container.Resolve<IElementCommentBuilder>().RemoveComment(critic, id);
            Container.Resolve<IMovieUpdater>(EntityUpdaterType.Normal.ToString()).Update(movie);
            // The commentator is found through the Commentator id stored on the removed comment,
            // not through a caller-supplied id.
            var commentatorUser = Container.Resolve<IUserProvider>().GetUserByIdentifier(lComment.Commentator);
            // Matches the commentator's copy of this movie by comparing GetLink values. If the
            // user, the movie or the critic is missing there, the mirror cleanup is skipped while
            // the movie change stays saved.
            var criticFilm = commentatorUser?.Movies.Elements.FirstOrDefault(a => a.GetLink() == movie.GetLink());
            var commentatorCritic = criticFilm?.Critics?.FirstOrDefault(a => a.Id == criticId);
            if (commentatorCritic != null)
            {
                Container.Resolve<IElementCommentBuilder>().RemoveComment(commentatorCritic, id);
                Container.Resolve<IUserUpdater>().UpdateUser(commentatorUser);
            }
            // The activity entry can only be removed once the user is known, because the updater
            // is resolved with that user's parameter.
            if (commentatorUser == null) return;
            var userParameter = GetUserParameter(commentatorUser);
            UnityContainerCommon.GetContainer().Resolve<ICommentOnCriticFilmActivityUpdater>(userParameter).Remove(id);
        }

        /// <summary>
        /// Adds a reply under any comment in the critic's tree, found recursively by
        /// commentParentId. The reply is mirrored directly onto the user's critic entry rather than
        /// under a parent there, and no activity is recorded.
        /// </summary>
        public LocalComment AddCommentToComment(string filmId, Guid criticId, Guid commentParentId, string commentator, string comment)
        {
            if (!Utility.IsObjectId(commentator))
            {
                throw new NotSupportedException(nameof(commentator));
            }
            var movie = Container.Resolve<IMoviesProvider>().GetMovieById(filmId);
            if (movie == null)
            {
                throw new MovieNotExistException(filmId);
            }
            var eCritic = movie.Critics?.FirstOrDefault(a => a.Id == criticId);
            if (eCritic == null)
            {
                throw new MovieCriticNotExistException(criticId.ToString(), filmId);
            }
            var user = Container.Resolve<IUserProvider>().GetUserByIdentifier(commentator);
            if (user == null)
            {
                throw new UserNotExistException(commentator);
            }
            // The comment is created before the parent is searched for. When the parent is
            // missing, the exception is thrown before any save happens.
            var lComment = Container.Resolve<ICommentFactory>().CreateComment(commentator, comment);
            var builder = Container.Resolve<IElementCommentBuilder>();
            var parentComment = Container.Resolve<ICommentRecursiveFinder>().Find(eCritic, commentParentId);
            if (parentComment == null)
            {
                throw new CommentMovieCriticNotExistException(criticId.ToString(), filmId, commentParentId.ToString());
            }
            builder.AddComment(parentComment, lComment);
            // The movie is saved before the user's mirror is updated, the reverse of the order in
            // AddComment.
            Container.Resolve<IMovieUpdater>(EntityUpdaterType.Normal.ToString()).Update(movie);
            var movieLike = Container.Resolve<IMovieLikedAdderProvider>(GetUserParameter(user)).GetMovie(movie);
            var criticLike = Container.Resolve<ICriticAdderProvider>().GetCritic(movieLike, criticId);
            Container.Resolve<IElementCommentBuilder>().AddComment(criticLike, lComment);
            Container.Resolve<IUserUpdater>().UpdateUser(user);
            return lComment;
        }

        /// <summary>
        /// Removes a reply that must be a direct child of commentParentId. Unlike Remove, a missing
        /// reply throws instead of returning.
        /// </summary>
        public void RemoveCommentFromComment(Guid commentId, Guid commentParentId, string entityId, Guid criticId)
        {
            var movie = Container.Resolve<IMoviesProvider>().GetMovieById(entityId);
            if (movie == null)
            {
                throw new MovieNotExistException(entityId);
            }
            var eCritic = movie.Critics?.FirstOrDefault(a => a.Id == criticId);
            if (eCritic == null)
            {
                throw new MovieCriticNotExistException(criticId.ToString(), entityId);
            }
            var parentComment = Container.Resolve<ICommentRecursiveFinder>().Find(eCritic, commentParentId);
            if (parentComment == null)
            {
                throw new CommentMovieCriticNotExistException(criticId.ToString(), entityId, commentParentId.ToString());
            }
            var lComment = parentComment.Comments.FirstOrDefault(a => a.Id == commentId);
            if (lComment == null)
            {
                throw new Exception($"comment with {commentParentId} does longer contain comment with {commentId}");
            }
            var builder = Container.Resolve<IElementCommentBuilder>();
            var userProvider = Container.Resolve<IUserProvider>();
            builder.RemoveComment(parentComment, commentId);
            // The movie is saved before the commentator is looked up. If the user no longer
            // exists, the exception comes after the movie change has been persisted.
            Container.Resolve<IMovieUpdater>(EntityUpdaterType.Normal.ToString()).Update(movie);
            var user = userProvider.GetUserByIdentifier(lComment.Commentator);
            if (user == null)
            {
                throw new Exception($"user with {lComment.Commentator} does longer exist");
            }
            var movieLike = Container.Resolve<IMovieLikedAdderProvider>(GetUserParameter(user)).GetMovie(movie);
            var criticLike = Container.Resolve<ICriticAdderProvider>().GetCritic(movieLike, criticId);
            // Removes the reply from the user's critic entry directly, which matches the flat
            // layout that AddCommentToComment uses for mirrors.
            builder.RemoveComment(criticLike, commentId);
            Container.Resolve<IUserUpdater>().UpdateUser(user);
        }

        /// <summary>
        /// Applies a like or unlike to any comment in the critic's tree. The same tolike value goes
        /// to both BuildLike calls, so the movie copy and the liker's copy get the same like state.
        /// </summary>
        public void LikeComment(string liker, string filmId, Guid criticId, Guid commentId, bool tolike)
        {
            if (!Utility.IsObjectId(liker))
            {
                throw new NotSupportedException(nameof(liker));
            }
            var movie = Container.Resolve<IMoviesProvider>().GetMovieById(filmId);
            if (movie == null)
            {
                throw new SeriesNotExistException(filmId);
            }
            var eCritic = movie.Critics?.FirstOrDefault(a => a.Id == criticId);
            if (eCritic == null)
            {
                throw new MovieCriticNotExistException(criticId.ToString(), filmId);
            }
            var user = Container.Resolve<IUserProvider>().GetUserByIdentifier(liker);
            if (user == null)
            {
                throw new UserNotExistException(liker);
            }
            // The recursive search lets nested replies be liked as well as top-level comments.
            var comment = Container.Resolve<ICommentRecursiveFinder>().Find(eCritic, commentId);
            if (comment == null)
            {
                throw new CommentSeriesNotExistException(filmId, commentId.ToString());
            }
            var builder = Container.Resolve<IElementLikeBuilder>();
            builder.BuildLike(comment, liker, tolike);
            Container.Resolve<IMovieUpdater>(EntityUpdaterType.Normal.ToString()).Update(movie);
            var movieLike = Container.Resolve<IMovieLikedAdderProvider>(GetUserParameter(user)).GetMovie(movie);
            var criticLike = Container.Resolve<ICriticAdderProvider>().GetCritic(movieLike, criticId);
            // Gets the liker's own entry for this comment under their critic entry, keyed by the
            // comment found in the movie's tree, and applies the like to that entry.
            var likedComment = Container.Resolve<IItemLikedCommentAdderProvider>().GetComment(criticLike, comment);
            builder.BuildLike(likedComment, liker, tolike);
            Container.Resolve<IUserUpdater>().UpdateUser(user);
        }
    }
}
