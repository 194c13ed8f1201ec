/*
 * Adds, removes and likes comments on a movie and keeps two trees in step: the comments stored on
 * the movie and the mirrored comments on the user's own entry for that movie. Every method
 * resolves its providers, factories, builders and updaters from Container and first loads the
 * movie by id. The methods that add or remove a comment also add or remove an activity, while
 * LikeComment updates only the two like lists. The movie and the user are saved separately, and
 * which is saved first differs between methods.
 */
using System;
using System.Linq;
using Common.Exceptions;
using Common.Factories;
using Common.Providers.Movies;
using Common.Providers.Users;
using Common.SharedObject;
using Common.SharedObject.Cinemas;
using Common.SharedObject.Conversations;
using Common.Updaters.Activities;
using Common.Updaters.Comments;
using Common.Updaters.Notes;
using Common.Updaters._Series;
using Common.Updaters.Users;
using Evrifen.Service.Utilities;
using Unity;

namespace Common.Updaters.Movies
{
    public class MovieCommentHandler : ItemCommentHandler, IEntityCommentHandler
    {
        /// <summary>
        /// Lookups and checks all come before any write. A malformed identifier throws
        /// NotSupportedException, and a missing movie or user throws its typed exception, so
        /// nothing is changed in those cases.
        /// </summary>
        public LocalComment AddComment(string identifier, string entityId, string comment)
        {
            if (!identifier.IsObjectId())
                throw new NotSupportedException(nameof(identifier));

            var movieProvider = Container.Resolve<IMoviesProvider>();

            var movie = movieProvider.GetMovieById(entityId);

            if (movie == null)
                throw new MovieNotExistException(entityId);

            var userProvider = Container.Resolve<IUserProvider>();

            var user  = userProvider.GetUserByIdentifier(identifier);

            if (user == null)
                throw new UserNotExistException(identifier);

            // The provider is resolved with the loaded user as its user parameter and gives that
            // user's entry for the movie.
            var movieLiked = Container.Resolve<IMovieLikedAdderProvider>(GetUserParameter(user)).GetMovie(movie);



            // One LocalComment instance is attached to both trees, so both copies share the Id
            // used later by Remove and by the activity.
            var localComment = Container.Resolve<ICommentFactory>().CreateComment(identifier, comment);

            var commentBuilder = Container.Resolve<IElementCommentBuilder>();

            commentBuilder.AddComment(movie , localComment);

            commentBuilder.AddComment(movieLiked, localComment);

            // The user is saved before the movie.
            Container.Resolve<IUserUpdater>().UpdateUser(user);

            Container.Resolve<IMovieUpdater>(EntityUpdaterType.Normal.ToString()).Update(movie);

            // The comment activity is keyed by the new comment's Id, the movie id and the
            // commentator.
            Container.Resolve<ICommentOnEntityActivityUpdater>(CommentOnEntityActivityUpdaterType.Movie.ToString(),GetUserParameter(user)).Add(localComment.Id, entityId , localComment.Commentator);

            return localComment;
        }

        /// <summary>
        /// Removes a top-level comment from the movie and from its author's entry for the movie.
        /// Only the movie's direct Comments are searched, so a nested reply's id, or any unknown
        /// id, returns without changes.
        /// </summary>
        public void Remove(Guid id, string entityId)
        {

            var movieProvider = Container.Resolve<IMoviesProvider>();

            var movie = movieProvider.GetMovieById(entityId);

            if (movie is null)
                throw new Exception($"movie with {entityId} dose longer exist");

            var comment = movie.Comments?.FirstOrDefault(a=> a.Id == id);
            if (comment == null) return;

            var elementBuilder = Container.Resolve<IElementCommentBuilder>();
            
            var userProvider = Container.Resolve<IUserProvider>();

            // The user is looked up by the comment's Commentator, so the author's copy is the one
            // cleaned up.
            var user = userProvider.GetUserByIdentifier(comment.Commentator);

            // Entries are matched by comparing GetLink on both sides. A missing user or a missing
            // entry skips the user-side removal and save.
            var movieLiked = user?.Movies.Elements.FirstOrDefault(a => a.GetLink() == movie.GetLink());
            if (movieLiked != null)
            {
                elementBuilder.RemoveComment(movieLiked ,id);
                Container.Resolve<IUserUpdater>().UpdateUser(user);
            }

            // The movie's copy is removed and saved whether or not the author was found.
            elementBuilder.RemoveComment(movie, id);
            
            Container.Resolve<IMovieUpdater>(EntityUpdaterType.Normal.ToString()).Update(movie);

            // The activity is withdrawn only when the author still exists, because the updater is
            // resolved with that user.
            if (user == null) return;
            Container.Resolve<ICommentOnEntityActivityUpdater>(CommentOnEntityActivityUpdaterType.Movie.ToString(),GetUserParameter(user)).Remove(comment.Id);
        }
        
        /// <summary>
        /// Adds a reply under a comment at any depth in the movie's tree. It then mirrors the reply
        /// under the matching comment in the commentator's entry for the movie.
        /// </summary>
        public LocalComment AddCommentToComment(string entityId, Guid commentParentId, string commentator, string comment)
        {
            if (!commentator.IsObjectId())
                throw new NotSupportedException(nameof(commentator));

            var movieProvider = Container.Resolve<IMoviesProvider>();

            var movie = movieProvider.GetMovieById(entityId);

            if (movie == null)
                throw new Exception($"movie with {entityId} does longer exist");


            
            var elementBuilder = Container.Resolve<IElementCommentBuilder>();


            var userProvider = Container.Resolve<IUserProvider>();

            var localComment = Container.Resolve<ICommentFactory>().CreateComment(commentator, comment);

            // The parent is searched recursively, so replies can nest at any depth.
            var parentComment = Container.Resolve<ICommentRecursiveFinder>().Find(movie, commentParentId);

            if (parentComment == null)
                throw new CommentMovieNotExistException(entityId ,commentParentId.ToString());

            elementBuilder.AddComment(parentComment, localComment);

            // The movie is saved before the user is loaded. A missing user or missing entry then
            // throws while the reply is already stored on the movie.
            Container.Resolve<IMovieUpdater>(EntityUpdaterType.Normal.ToString()).Update(movie);


            var user  = userProvider.GetUserByIdentifier(commentator);

            if (user == null)
                throw new Exception($"user with {commentator} does longer exist");
            

            var movieLiked = Container.Resolve<IMovieLikedAdderProvider>(GetUserParameter(user)).GetMovie(movie);

            if (movieLiked == null)
                throw new Exception($"movieLiked with  {movie.Link} does longer exist");

            // This looks up the user's counterpart of parentComment. If there is none, the reply
            // is returned with only the movie changed: no user save and no reaction activity.
            var userParentComment =
                Container.Resolve<IItemLikedCommentAdderProvider>().GetComment(movieLiked, parentComment);

            if (userParentComment == null)
            {
                return localComment;
            }
            elementBuilder.AddComment(userParentComment, localComment);

            Container.Resolve<IUserUpdater>().UpdateUser(user); 
            
            // The reaction records the reply id, the movie id, the parent id, and the commentators
            // of both the parent and the reply.
            Container.Resolve<IReactionOnCommentMovieUpdater>(GetUserParameter(user)).Add(localComment.Id ,movie.Id, parentComment.Id, parentComment.Commentator, localComment.Commentator);

            return localComment;
        }

        /// <summary>
        /// Removes a reply from a parent comment found at any depth in the movie's tree, then
        /// removes the same reply from its author's entry.
        /// </summary>
        public void RemoveCommentFromComment(Guid commentId, Guid commentParentId , string entityId)
        {
            var movieProvider = Container.Resolve<IMoviesProvider>();

            var movie = movieProvider.GetMovieById(entityId);

            if (movie is null)
                throw new Exception($"movie with {entityId} does longer exist");

            var parentComment = Container.Resolve<ICommentRecursiveFinder>().Find(movie, commentParentId);


            if (parentComment == null) throw new CommentMovieNotExistException(entityId, commentParentId.ToString());

            // Only the parent's direct children are checked. A deeper descendant with this id is
            // not found and throws.
            var comment = parentComment.Comments.FirstOrDefault(a => a.Id == commentId);

            if (comment is null) throw new Exception($"comment with {commentParentId} does longer contain comment with {commentId}");


            var elementBuilder = Container.Resolve<IElementCommentBuilder>();

            var userProvider = Container.Resolve<IUserProvider>();
            
            elementBuilder.RemoveComment(parentComment, commentId);

            // The movie is saved before the author is loaded. A missing author then throws
            // UserNotExistException with the reply already gone from the movie.
            Container.Resolve<IMovieUpdater>(EntityUpdaterType.Normal.ToString()).Update(movie);

            var user = userProvider.GetUserByIdentifier(comment.Commentator);

            if (user == null) throw new UserNotExistException(comment.Commentator);

            var userMovieLiked =
                Container.Resolve<IMovieLikedAdderProvider>(GetUserParameter(user)).GetMovie(movie);

            // The mirrored parent is looked for only among the top-level Comments of the user's
            // entry. If it is absent, the method ends with no user save and no reaction removal.
            var movieLikedComment = userMovieLiked.Comments.FirstOrDefault(a => a.Id == commentParentId);
            
            if (movieLikedComment == null) return;
            
            elementBuilder.RemoveComment(movieLikedComment, commentId);

            Container.Resolve<IUserUpdater>().UpdateUser(user);

            Container.Resolve<IReactionOnCommentMovieUpdater>(GetUserParameter(user)).Remove(commentId);
        }

        /// <summary>
        /// Applies the tolike flag for identifier to a comment at any depth, both on the user's
        /// mirrored copy and on the movie's comment. The user is saved first, then the movie, and
        /// no activity is recorded.
        /// </summary>
        public void LikeComment(string identifier, string entityId, Guid commentId , bool tolike)
        {
            if (!identifier.IsObjectId())
                throw new NotSupportedException(nameof(identifier));

            var movieProvider = Container.Resolve<IMoviesProvider>();

            var movie = movieProvider.GetMovieById(entityId);

            if (movie == null)
                throw new MovieNotExistException(entityId);

            var userProvider = Container.Resolve<IUserProvider>();

            var user = userProvider.GetUserByIdentifier(identifier);

            if (user == null)
                throw new UserNotExistException(identifier);

            // The target comment is found recursively. A missing id throws before any like is
            // changed.
            var comment = Container.Resolve<ICommentRecursiveFinder>().Find(movie, commentId);

            if (comment == null)
                throw new CommentMovieNotExistException(entityId, commentId.ToString());

            var movieLiked = Container.Resolve<IMovieLikedAdderProvider>(GetUserParameter(user)).GetMovie(movie);

            // GetComment maps the movie's comment to its counterpart in the user's entry.
            var movieLikedComment =
                Container.Resolve<IItemLikedCommentAdderProvider>().GetComment(movieLiked, comment);


            var elementLiker = Container.Resolve<IElementLikeBuilder>();

            // The same identifier and flag go to both BuildLike calls, so the user's copy and the
            // movie's copy receive the same change.
            elementLiker.BuildLike(movieLikedComment , identifier , tolike);

            Container.Resolve<IUserUpdater>().UpdateUser(user);

            elementLiker.BuildLike(comment, identifier, tolike);

            Container.Resolve<IMovieUpdater>(EntityUpdaterType.Normal.ToString()).Update(movie);
        }
    }
}
