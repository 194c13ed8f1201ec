/*
 * Creates, edits, likes and comments on user posts, and removes comments from them. The post is
 * kept twice: as its own post record and as a copy in the owning user's Posts list plus a matching
 * entry in a user's InterestedUserPosts. Most operations first load the post and a user, then
 * apply the same change to the user's copy and save that user. They then apply it to the post and
 * save it, and finally record or remove an activity. Every collaborator is resolved from the Unity
 * container at call time. Build and UpdateByActivity also start a file upload in the background.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Common.Core.Activities.Models;
using Common.Core.Files.Recorders;
using Common.Core.Users.UserPosts.Models;
using Common.Datas.CollectionFactories.Activities;
using Common.Exceptions;
using Common.Factories;
using Common.Providers.Users;
using Common.SharedObject;
using Common.SharedObject.Conversations;
using Common.Updaters.Activities;
using Common.Updaters.Movies;
using Common.Updaters.Notes;
using Common.Updaters.Users;
using Common.Containers;
using Evrifen.Service.Utilities;
using Unity;
using NLog;
using Unity.Resolution;

namespace Common.Core.Users.UserPosts.Builders
{
    public class UserPostHandler : IUserPostHandler
    {
        /// <summary>
        /// Set in the constructor from UnityContainerCommon.GetContainer(). The container's
        /// registrations decide which updater, provider and builder implementations each method
        /// uses.
        /// </summary>
        private readonly IUnityContainer _container;
        /// <summary>
        /// Passed to the background file handler through GetLoggerParam.
        /// </summary>
        private readonly ILogger _logger;

        public UserPostHandler(ILogger logger)
        {
            _logger = logger;
            _container = UnityContainerCommon.GetContainer();
        }

        /// <summary>
        /// Only userId and description are checked; title goes to the factory as given. Throws
        /// UserNotExistException when the identifier matches no user. Returns a UserPostResponse
        /// built from the activity created here.
        /// </summary>
        public ActivityResponse Build(string userId, string title, string description)
        {
            if (Utility.IsNullOrEmpty(userId))
            {
                throw new ArgumentNullException("userId");
            }
            if (Utility.IsNullOrEmpty(description))
            {
                throw new ArgumentNullException("description");
            }
            var user = _container.Resolve<IUserProvider>().GetUserByIdentifier(userId);

            if (user == null)
            {
                throw new UserNotExistException(userId);
            }

            // The factory supplies the post Id that the duplicate checks below and the activity
            // and upload calls use.
            var post = _container.Resolve<IUserPostFactory>().Create(userId, title, description);

            if (user.Posts == null)
            {
                user.Posts = new List<UserPost>();
            }
            // Compares by Id, so a post whose Id is already in the list is not added a second
            // time.
            if (user.Posts.All(a => a.Id != post.Id))
            {
                user.Posts.Add(post);
            }

            if (user.InterestedUserPosts == null)
            {
                user.InterestedUserPosts = new UserPostLikedEntities();
            }
            // Gives the owner an InterestedUserPosts entry holding only the post Id. Like and
            // CommentUserPost later mirror likes and comments into the owner's entry, fetched
            // through GetUserPostLiked.
            if (user.InterestedUserPosts.Elements.All(a => a.UserPostId != post.Id))
            {
                user.InterestedUserPosts.Elements.Add(new UserPostLiked
                {
                    UserPostId = post.Id
                });
            }

            // The user is saved before the post, and both are saved before the activity is added.
            _container.Resolve<IUserUpdater>().UpdateUser(user);

            _container.Resolve<IUserPostUpdater>().Update(post);

            // The "user" override hands the loaded user to the activity updater's constructor. The
            // returned activityId drives the upload and the response below.
            var activityId = _container.Resolve<IUserPostActivityUpdater>(GetUserParameter(user)).Add(post.UserId, post.Id);

            // Build does not await this task, so the response can return before the upload
            // finishes. Task.Yield makes the rest of the lambda run as a continuation rather than
            // inline.
            Task.Run(async () =>
            {
                await Task.Yield();
                _container.Resolve<IUserPostFileHandler>(GetLoggerParam())
                    .Upload(user.Id, post.Id, activityId);
            });

            // Reads back the activity that Add just created, so the response reflects it.
            var activity = _container.Resolve<IUserActivitiesProvider>().GetActivityData(activityId);

            return new UserPostResponse(_container.Resolve<IActivityResponseFactory>().Create(activity)) { User = user, UserPost = post };
        }

        /// <summary>
        /// Builds a ParameterOverride named "logger" so the resolved file handler's constructor
        /// parameter of that name receives this handler's logger.
        /// </summary>
        public ParameterOverride GetLoggerParam()
        {
            return new ParameterOverride("logger", _logger);
        }

        /// <summary>
        /// Needs the post in three places: the post store, the user's Posts list and the user's
        /// InterestedUserPosts entries. If any one is missing it throws PostNotExistException.
        /// activityId is not validated here and is used only to build the response and the upload.
        /// </summary>
        public ActivityResponse UpdateByActivity(string userId, string postId, string title, string description, string activityId)
        {
            if (Utility.IsNullOrEmpty(userId))
            {
                throw new ArgumentNullException("userId");
            }
            if (Utility.IsNullOrEmpty(description))
            {
                throw new ArgumentNullException("description");
            }
            var user = _container.Resolve<IUserProvider>().GetUserByIdentifier(userId);

            if (user == null)
            {
                throw new UserNotExistException(userId);
            }

            var post = _container.Resolve<IUserPostsProvider>().GetUserPost(postId);

            if (post == null)
            {
                throw new PostNotExistException(postId);
            }
            // A user whose Posts is null is treated the same as one without this post.
            var userPost = user.Posts?.FirstOrDefault(a => a.Id == postId);

            if (userPost == null)
            {
                throw new PostNotExistException(postId);
            }

            // Null InterestedUserPosts or a null Elements list also ends in PostNotExistException.
            var userPostLiked = user.InterestedUserPosts?.Elements?.FirstOrDefault(a => a.UserPostId == postId);
            if (userPostLiked == null)
            {
                throw new PostNotExistException(postId);
            }

            // The chained assignments keep the stored post and the user's copy identical.
            // UpdatedDate gets one DateTime.Now value, in local time, on both.
            userPost.Title = post.Title = title;
            userPost.Description = post.Description = description;
            userPost.UpdatedDate = post.UpdatedDate = DateTime.Now;
            
          
            // The activity response is built before either save, from the activity as it is
            // stored.
            var activity = _container.Resolve<IUserActivitiesProvider>().GetActivityData(activityId);

            var activityResponse = _container.Resolve<IActivityResponseFactory>().Create(activity);

            _container.Resolve<IUserUpdater>().UpdateUser(user);

            _container.Resolve<IUserPostUpdater>().Update(post);

            // Same background upload as in Build, reusing the caller's activityId instead of
            // creating a new activity.
            Task.Run(async () =>
            {
                await Task.Yield();
                _container.Resolve<IUserPostFileHandler>(GetLoggerParam())
                    .Upload(user.Id, post.Id, activityId);
            });
            // Returns the user's copy of the post, which now carries the same title, description
            // and date as the stored post.
            return new UserPostResponse(activityResponse) { User = user, UserPost = userPost };
        }

        /// <summary>
        /// The liker must be an ObjectId, or NotSupportedException is thrown. The like goes into
        /// the post owner's InterestedUserPosts entry, not the liker's, and then onto the post
        /// itself. toLike picks between adding and removing the like activity.
        /// </summary>
        public void Like(string liker, string userPostId, bool toLike)
        {
            if (!Utility.IsObjectId(liker))
            {
                throw new NotSupportedException("liker");
            }
            var userPost = _container.Resolve<IUserPostsProvider>().GetUserPost(userPostId);
            if (userPost == null)
            {
                throw new PostNotExistException(userPostId);
            }

            // The owner is found from the post's UserId, so a post whose owner no longer exists
            // cannot be liked.
            var user = _container.Resolve<IUserProvider>().GetUserByIdentifier(userPost.UserId);

            if (user == null)
            {
                throw new UserNotExistException(userPost.UserId);
            }

            var builder = _container.Resolve<IElementLikeBuilder>();

            // Fetches the owner's entry for this post from GetUserPostLiked. Its result is what
            // BuildLike changes before the owner is saved.
            var userPostLiked = _container.Resolve<IUserPostAdderProvider>().GetUserPostLiked(user, userPost);
            builder.BuildLike(userPostLiked, liker, toLike);
            _container.Resolve<IUserUpdater>().UpdateUser(user);

            builder.BuildLike(userPost, liker, toLike);
            _container.Resolve<IUserPostUpdater>().Update(userPost);

            if (toLike)
            {
                // The activity updater is resolved by the UserPost name and gets the owner through
                // the "user" override. The post Id and liker identify the like.
                _container.Resolve<ILikeOnEntityActivityUpdater>(
                    LikeOnEnityActivityType.UserPost.ToString(),
                    GetUserParameter(user)).Add(userPost.Id, liker);
            }
            else
            {
                _container.Resolve<ILikeOnEntityActivityUpdater>(
                    LikeOnEnityActivityType.UserPost.ToString(),
                    GetUserParameter(user)).Remove(userPost.Id, liker);
            }
        }

        /// <summary>
        /// Both the commentator and the post id must be ObjectIds. The comment is added to the
        /// owner's entry and to the post. It then returns that comment, with its generated Id, to
        /// the caller.
        /// </summary>
        public LocalComment CommentUserPost(string userPostId, string commentator, string comment)
        {
            if (!Utility.IsObjectId(commentator))
            {
                throw new NotSupportedException("commentator");
            }
            if (!Utility.IsObjectId(userPostId))
            {
                throw new NotSupportedException("userPostId");
            }
            var userPost = _container.Resolve<IUserPostsProvider>().GetUserPost(userPostId);
            if (userPost == null)
            {
                throw new PostNotExistException(userPostId);
            }

            var user = _container.Resolve<IUserProvider>().GetUserByIdentifier(userPost.UserId);

            if (user == null)
            {
                throw new UserNotExistException(userPost.UserId);
            }

            var userPostLiked = _container.Resolve<IUserPostAdderProvider>().GetUserPostLiked(user, userPost);

            // A single LocalComment instance is added in both places, so both copies share one
            // comment Id. Remove later uses that Id to find it in each.
            var localComment = _container.Resolve<ICommentFactory>().CreateComment(commentator, comment);
            var commentBuilder = _container.Resolve<IElementCommentBuilder>();
            commentBuilder.AddComment(userPostLiked, localComment);
            _container.Resolve<IUserUpdater>().UpdateUser(user);

            commentBuilder.AddComment(userPost, localComment);
            _container.Resolve<IUserPostUpdater>().Update(userPost);

            _container.Resolve<ICommentOnEntityActivityUpdater>(CommentOnEntityActivityUpdaterType.UserPost.ToString(), GetUserParameter(user))
                .Add(localComment.Id, userPost.Id, localComment.Commentator);

            return localComment;
        }

        /// <summary>
        /// Only top-level comments are searched. If no top-level comment has this id, the method
        /// returns without changing anything, including when the id belongs to a nested reply.
        /// </summary>
        public void Remove(Guid id, string userPostId)
        {
            var userPost = _container.Resolve<IUserPostsProvider>().GetUserPost(userPostId);
            if (userPost == null)
            {
                throw new PostNotExistException(userPostId);
            }
            var comment = userPost.Comments?.FirstOrDefault(a => a.Id == id);
            if (comment == null)
            {
                return;
            }

            var commentBuilder = _container.Resolve<IElementCommentBuilder>();

            // If the owner is missing, the post's comment is still removed and saved, and the
            // method returns before touching the activity.
            var user = _container.Resolve<IUserProvider>().GetUserByIdentifier(userPost.UserId);
            var userLiked = user?.InterestedUserPosts.Elements.FirstOrDefault(liked => liked.UserPostId == userPostId);
            // The owner's copy is only changed and saved when an entry for this post exists.
            if (userLiked != null)
            {
                commentBuilder.RemoveComment(userLiked, id);
                _container.Resolve<IUserUpdater>().UpdateUser(user);
            }

            commentBuilder.RemoveComment(userPost, id);
            _container.Resolve<IUserPostUpdater>().Update(userPost);
            if (user == null)
            {
                return;
            }
            // Removes the comment activity by the comment's Id alone. The "user" override again
            // supplies the owner.
            _container.Resolve<ICommentOnEntityActivityUpdater>(CommentOnEntityActivityUpdaterType.UserPost.ToString(), GetUserParameter(user))
                .Remove(comment.Id);
        }

        /// <summary>
        /// Both ids must be ObjectIds, and the owner must exist even though only the commentator's
        /// record changes afterward. The parent is searched at any depth of the post's comment
        /// tree. The reply is mirrored into the commentator's own entry for the post, not the
        /// owner's.
        /// </summary>
        public LocalComment AddCommentToComment(string userPostId, Guid commentParentId, string commentator, string comment)
        {
            if (!Utility.IsObjectId(commentator))
            {
                throw new NotSupportedException("commentator");
            }
            if (!Utility.IsObjectId(userPostId))
            {
                throw new NotSupportedException("userPostId");
            }
            var userPost = _container.Resolve<IUserPostsProvider>().GetUserPost(userPostId);
            if (userPost == null)
            {
                throw new PostNotExistException(userPostId);
            }

            var user = _container.Resolve<IUserProvider>().GetUserByIdentifier(userPost.UserId);

            if (user == null)
            {
                throw new UserNotExistException(userPost.UserId);
            }

            var commentBuilder = _container.Resolve<IElementCommentBuilder>();
            var localComment = _container.Resolve<ICommentFactory>().CreateComment(commentator, comment);
            var parentComment = _container.Resolve<ICommentRecursiveFinder>().Find(
                userPost,
                commentParentId);

            // An unknown parent id throws before anything is saved.
            if (parentComment == null)
            {
                throw new UserPostCommentNotExistException(userPost.Id, commentParentId.ToString());
            }

            commentBuilder.AddComment(parentComment, localComment);
            // The post is saved with the reply before the commentator is looked up. If the
            // commentator does not exist, the exception below is thrown after this save.
            _container.Resolve<IUserPostUpdater>().Update(userPost);

            var commentatorUser = _container.Resolve<IUserProvider>().GetUserByIdentifier(commentator);
            if (commentatorUser == null)
            {
                throw new UserNotExistException(commentator);
            }
            var commentatorUserPostLiked = _container.Resolve<IUserPostAdderProvider>().GetUserPostLiked(commentatorUser, userPost);

            // GetComment returns the commentator's counterpart of the parent comment, and the
            // reply is added under it.
            var commentOnUserPostLiked = _container.Resolve<IItemLikedCommentAdderProvider>()
                .GetComment(commentatorUserPostLiked, parentComment);
            commentBuilder.AddComment(commentOnUserPostLiked, localComment);
            _container.Resolve<IUserUpdater>().UpdateUser(commentatorUser);

            return localComment;
        }

        /// <summary>
        /// The parent is found at any depth, but commentId must be one of its direct replies.
        /// Otherwise a plain Exception is thrown before any change.
        /// </summary>
        public void RemoveCommentFromComment(Guid commentId, Guid commentParentId, string userPostId)
        {
            var userPost = _container.Resolve<IUserPostsProvider>().GetUserPost(userPostId);
            if (userPost == null)
            {
                throw new PostNotExistException(userPostId);
            }

            var parentComment = _container.Resolve<ICommentRecursiveFinder>().Find(
                userPost,
                commentParentId);

            if (parentComment == null)
            {
                throw new CommentSeriesNotExistException(userPostId, commentParentId.ToString());
            }

            var comment = parentComment.Comments.FirstOrDefault(a => a.Id == commentId);
            if (comment == null)
            {
                throw new Exception(string.Format("comment with {0} does longer contain comment with {1}",
                    commentParentId, commentId));
            }

            var commentBuilder = _container.Resolve<IElementCommentBuilder>();
            var commentatorUserProvider = _container.Resolve<IUserProvider>();


            // The reply is removed from the post and saved before the commentator is checked. So
            // the two exceptions and the early return below all leave the post already updated.
            commentBuilder.RemoveComment(parentComment, commentId);
            _container.Resolve<IUserPostUpdater>().Update(userPost);


            var commentatorUser = commentatorUserProvider.GetUserByIdentifier(comment.Commentator);

            if (commentatorUser == null)
            {
                throw new Exception(string.Format("user with {0} does longer exist",
                    comment.Commentator));
            }

            var commentatorUserPostLiked = _container.Resolve<IUserPostAdderProvider>().GetUserPostLiked(commentatorUser, userPost);

            // Looks for the parent only among the top-level comments of the commentator's entry.
            // When the parent is nested deeper, the commentator's copy of the reply is left in
            // place.
            var commentOnUserPostLiked = commentatorUserPostLiked.Comments.FirstOrDefault(a => a.Id == commentParentId);
            if (commentOnUserPostLiked == null)
            {
                return;
            }
            commentBuilder.RemoveComment(commentOnUserPostLiked, commentId);
            _container.Resolve<IUserUpdater>().UpdateUser(commentatorUser);
        }

        /// <summary>
        /// Unlike Like, the like is mirrored into the liker's own entry for the post, not the
        /// owner's, and no activity is recorded. The comment may sit at any depth. An unknown user
        /// or comment throws before any save.
        /// </summary>
        public void LikeComment(string liker, string userPostId, Guid commentId, bool tolike)
        {
            if (!Utility.IsObjectId(liker))
            {
                throw new NotSupportedException("liker");
            }
            var userPost = _container.Resolve<IUserPostsProvider>().GetUserPost(userPostId);
            if (userPost == null)
            {
                throw new PostNotExistException(userPostId);
            }

            var user = _container.Resolve<IUserProvider>().GetUserByIdentifier(liker);
            if (user == null)
            {
                throw new UserNotExistException(liker);
            }
            var commentToLike = _container.Resolve<ICommentRecursiveFinder>().Find(userPost, commentId);
            if (commentToLike == null)
            {
                throw new UserPostCommentNotExistException(userPostId, commentId.ToString());
            }

            var userPostLiked = _container.Resolve<IUserPostAdderProvider>().GetUserPostLiked(user, userPost);
            // GetComment supplies the liker's counterpart of the comment. BuildLike changes it
            // before the liker is saved, then changes the comment on the post before the post is
            // saved.
            var commentLiked = _container.Resolve<IItemLikedCommentAdderProvider>().GetComment(userPostLiked, commentToLike);

            var builder = _container.Resolve<IElementLikeBuilder>();

            builder.BuildLike(commentLiked, liker, tolike);
            _container.Resolve<IUserUpdater>().UpdateUser(user);

            builder.BuildLike(commentToLike, liker, tolike);
            _container.Resolve<IUserPostUpdater>().Update(userPost);
        }

        /// <summary>
        /// Builds a ParameterOverride named "user" that passes the given user into the constructors
        /// of the resolved activity updaters.
        /// </summary>
        protected ParameterOverride GetUserParameter(object user)
        {
            return new ParameterOverride("user", user);
        }
    }
}
