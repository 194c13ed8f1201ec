/*
 * Keeps comments and comment likes on a series in step with the acting user's own copy of that
 * series, which comes from ISeriesLikedAdderProvider resolved with the user parameter. Each public
 * method resolves its collaborators from Container, loads the series and the user, and changes
 * both copies through IElementCommentBuilder or IElementLikeBuilder. It then saves them with
 * IUserUpdater and ISeriesUpdater. Adding or removing a top-level comment also adds or removes a
 * comment activity entry. Replies and likes find their target comment at any depth through
 * ICommentRecursiveFinder.
 */
using System;
using System.Linq;
using Common.Exceptions;
using Common.Factories;
using Common.Providers._Series;
using Common.Providers.Users;
using Common.SharedObject;
using Common.SharedObject.Conversations;
using Common.Updaters.Activities;
using Common.Updaters.Comments;
using Common.Updaters.Movies;
using Common.Updaters.Notes;
using Common.Updaters.Users;
using Evrifen.Service.Utilities;
using Unity;

namespace Common.Updaters._Series
{
    public class SeriesCommentHandler : ItemCommentHandler,IEntityCommentHandler
    {
        /// <summary>
        /// A single comment object from the factory is added to both the series and the user's
        /// copy, so both sides carry the same Id, which Remove later matches on.
        /// </summary>
        public LocalComment AddComment(string identifier, string entityId, string comment)
        {
            // The identifier is checked before any lookup, so a malformed value throws
            // NotSupportedException and nothing is saved.
            if (!Utility.IsObjectId(identifier))
            {
                throw new NotSupportedException("identifier");
            }

            var series = Container.Resolve<ISeriesProvider>().GetSeriesId(entityId);
            if (series == null)
            {
                throw new Exception($"series with {entityId} does longer exist");
            }

            var user = Container.Resolve<IUserProvider>().GetUserByIdentifier(identifier);
            if (user == null)
            {
                throw new Exception($"user with {identifier} does longer exist");
            }

            // This is the user's entry for this series; it receives the mirrored comment.
            var seriesLiked = Container.Resolve<ISeriesLikedAdderProvider>(GetUserParameter(user)).GetSeries(series);

            

            var newComment = Container.Resolve<ICommentFactory>().CreateComment(identifier,comment);

            var commentBuilder = Container.Resolve<IElementCommentBuilder>();
            commentBuilder.AddComment(series, newComment);
            commentBuilder.AddComment(seriesLiked, newComment);

            // The user is saved before the series, and the activity is recorded last, keyed by the
            // new comment's Id, the series id and the commentator.
            Container.Resolve<IUserUpdater>().UpdateUser(user);
            Container.Resolve<ISeriesUpdater>(EntityUpdaterType.Normal.ToString()).Update(series);

            Container.Resolve<ICommentOnEntityActivityUpdater>(CommentOnEntityActivityUpdaterType.Series.ToString(), GetUserParameter(user))
                .Add(newComment.Id,entityId,newComment.Commentator);

            return newComment;
        }

        /// <summary>
        /// An unknown series throws, but an unknown comment id, or a series whose Comments is null,
        /// returns quietly with nothing saved.
        /// </summary>
        public void Remove(Guid id, string entityId)
        {
            var series = Container.Resolve<ISeriesProvider>().GetSeriesId(entityId);
            if (series == null)
            {
                throw new SeriesNotExistException(entityId);
            }

            // Only top-level comments are searched here; a nested reply's id falls into the quiet
            // return below.
            var comment = series.Comments?.FirstOrDefault(a => a.Id == id);
            if (comment == null)
            {
                return;
            }

            var commentBuilder = Container.Resolve<IElementCommentBuilder>();
            
            // The user is looked up from the comment's Commentator, so the copy that gets cleaned
            // is the author's and not the caller's. That copy is matched by comparing its Series
            // Link with series.GetLink().
            var user = Container.Resolve<IUserProvider>().GetUserByIdentifier(comment.Commentator);
            var seriesLiked = user?.Series.Elements.FirstOrDefault(a => a.Series?.Link == series.GetLink());

            // If the author or their series entry is missing, only the series side is changed and
            // saved.
            if (seriesLiked != null)
            {
                commentBuilder.RemoveComment(seriesLiked, id);
                Container.Resolve<IUserUpdater>().UpdateUser(user);
            }

            commentBuilder.RemoveComment(series, id);
            
            Container.Resolve<ISeriesUpdater>(EntityUpdaterType.Normal.ToString()).Update(series);
            // Without a user there is no activity to withdraw, so the method stops after the
            // series has been saved.
            if (user == null)
            {
                return;
            }

            Container.Resolve<ICommentOnEntityActivityUpdater>(CommentOnEntityActivityUpdaterType.Series.ToString(), GetUserParameter(user))
                .Remove(comment.Id);
        }

        /// <summary>
        /// The parent comment can sit at any depth in the series comment tree. The reply is
        /// attached under it on the series and under the matching comment in the commentator's
        /// copy.
        /// </summary>
        public LocalComment AddCommentToComment(string entityId,Guid commentParentId,string commentator, string comment)
        {
            if (!Utility.IsObjectId(commentator))
            {
                throw new NotSupportedException("commentator");
            }

            var series = Container.Resolve<ISeriesProvider>().GetSeriesId(entityId);
            if (series == null)
            {
                throw new SeriesNotExistException(entityId);
            }

            var commentBuilder = Container.Resolve<IElementCommentBuilder>();

            var userProvider = Container.Resolve<IUserProvider>();

            var newComment = Container.Resolve<ICommentFactory>().CreateComment(commentator, comment);

            var findComment = Container.Resolve<ICommentRecursiveFinder>().Find(series, commentParentId);
            if (findComment == null)
            {
                throw new CommentSeriesNotExistException(entityId, commentParentId.ToString());
            }

            commentBuilder.AddComment(findComment, newComment);

            // The series is saved before the commentator is looked up, so a UserNotExistException
            // below leaves the reply stored on the series but not on the user.
            Container.Resolve<ISeriesUpdater>(EntityUpdaterType.Normal.ToString()).Update(series);

            var user = userProvider.GetUserByIdentifier(commentator);
            if (user == null)
            {
                throw new UserNotExistException(commentator);
            }

            var seriesLiked = Container.Resolve<ISeriesLikedAdderProvider>(GetUserParameter(user)).GetSeries(series);
            // GetComment takes the user's series entry and the series-side parent. The same reply
            // object is added under its result, so both trees share the reply's Id.
            var likedComment =Container.Resolve<IItemLikedCommentAdderProvider>().GetComment(seriesLiked, findComment);
            commentBuilder.AddComment(likedComment,newComment);
            Container.Resolve<IUserUpdater>().UpdateUser(user);
            
            return newComment;
        }
        

        /// <summary>
        /// The parent is found at any depth, but the reply to delete must be one of the parent's
        /// direct children; otherwise this throws.
        /// </summary>
        public void RemoveCommentFromComment(Guid commentId, Guid commentParentId, string entityId)
        {
            var series = Container.Resolve<ISeriesProvider>().GetSeriesId(entityId);
            if (series == null)
            {
                throw new SeriesNotExistException(entityId);
            }

            var findComment = Container.Resolve<ICommentRecursiveFinder>().Find(series, commentParentId);
            if (findComment == null)
            {
                throw new CommentSeriesNotExistException(entityId, commentParentId.ToString());
            }

            var deleteComment = findComment.Comments.FirstOrDefault(a => a.Id == commentId);
            if (deleteComment == null)
            {
                throw new Exception($"comment with {commentParentId} does longer contain comment with {commentId}");
            }

            var commentBuilder = Container.Resolve<IElementCommentBuilder>();
            var userProvider = Container.Resolve<IUserProvider>();
            
            // The series is saved before the author is looked up, so the removal on the series
            // stands even if the user lookup below throws.
            commentBuilder.RemoveComment(findComment, commentId);
            Container.Resolve<ISeriesUpdater>(EntityUpdaterType.Normal.ToString()).Update(series);
            
            var user = userProvider.GetUserByIdentifier(deleteComment.Commentator);
            if (user == null)
            {
                throw new Exception($"user with {deleteComment.Commentator} does longer exist");
            }

            // On the user side the parent is searched only among top-level comments of the user's
            // series entry. For a deeper parent this returns with the user's copy unchanged.
            var userCommentParent =
                Container.Resolve<ISeriesLikedAdderProvider>(GetUserParameter(user)).GetSeries(series)
                    .Comments.FirstOrDefault(a => a.Id == commentParentId);
            if (userCommentParent == null)
            {
                return;
            }

            commentBuilder.RemoveComment(userCommentParent, commentId);
            Container.Resolve<IUserUpdater>().UpdateUser(user);
        }


        /// <summary>
        /// The tolike flag is passed unchanged to both BuildLike calls. The liked comment can be at
        /// any depth, and the user's copy is updated and saved before the series.
        /// </summary>
        public void LikeComment(string identifier, string entityId, Guid commentId, bool tolike)
        {
            if (!Utility.IsObjectId(identifier))
            {
                throw new NotSupportedException("identifier");
            }


            var series = Container.Resolve<ISeriesProvider>().GetSeriesId(entityId);
            if (series == null)
            {
                throw new SeriesNotExistException(entityId);
            }

            var user = Container.Resolve<IUserProvider>().GetUserByIdentifier(identifier);
            if (user == null)
            {
                throw new UserNotExistException(identifier);
            }

            var findComment = Container.Resolve<ICommentRecursiveFinder>().Find(series, commentId);
            if (findComment == null)
            {
                throw new CommentSeriesNotExistException(entityId,commentId.ToString());
            }

            var seriesLiked = Container.Resolve<ISeriesLikedAdderProvider>(GetUserParameter(user)).GetSeries(series);
            var likedComment =Container.Resolve<IItemLikedCommentAdderProvider>().GetComment(seriesLiked, findComment);
           

            var likeBuilder = Container.Resolve<IElementLikeBuilder>();
            likeBuilder.BuildLike(likedComment,identifier,tolike);
            Container.Resolve<IUserUpdater>().UpdateUser(user);

            likeBuilder.BuildLike(findComment,identifier,tolike);
            Container.Resolve<ISeriesUpdater>(EntityUpdaterType.Normal.ToString()).Update(series);
        }
    }
}
