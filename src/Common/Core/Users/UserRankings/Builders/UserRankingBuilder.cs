/*
 * Creates or updates a user's ranking and handles likes and threaded comments on it. It keeps two
 * copies in step: the entry held on a user record and the stand-alone stored ranking record. Each
 * operation resolves its collaborators from the shared Unity container at call time. It changes
 * the user-side copy and saves it through IUserUpdater, then changes the stored ranking and saves
 * it through IUserRankingUpdater. Where one applies, it finally records an activity.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Common.Containers;
using Common.Core.Activities.Models;
using Common.Core.Files.Recorders;
using Common.Datas.CollectionFactories.Activities;
using Common.Exceptions;
using Common.Factories;
using Common.Providers._Series;
using Common.Providers.Users;
using Common.SharedObject;
using Common.SharedObject.Conversations;
using Common.Updaters;
using Common.Updaters._Series;
using Common.Updaters.Activities;
using Common.Updaters.Movies;
using Common.Updaters.Notes;
using Common.Updaters.Users;
using Evrifen.Service.Utilities;
using NLog;
using Unity;
using Unity.Resolution;

namespace Common.Core.Users.UserRankings.Builders
{
    public class UserRankingBuilder : IUserRankingHandler
    {
        /// <summary>
        /// Handed on to the resolved file handler through GetLoggerParam.
        /// </summary>
        private readonly ILogger _logger;
        /// <summary>
        /// Taken once from the shared container in the constructor; every method resolves its
        /// services from it per call rather than holding them.
        /// </summary>
        private readonly IUnityContainer _container;

        public UserRankingBuilder(ILogger logger)
        {
            _logger = logger;
            _container = UnityContainerCommon.GetContainer();
        }

        /// <summary>
        /// Validation comes before any write: a null ranking, an empty UserId, an unknown owner or
        /// a failed type-specific check each throws and nothing is saved. After that the ranking is
        /// upserted by Id into the owner's Rankings list and into the ranking store, and an
        /// activity is added. The response carries the activity view plus the user and the ranking.
        /// </summary>
        public ActivityResponse Build(UserRanking userRanking)
        {
            if (userRanking == null)
                throw new ArgumentNullException(nameof(userRanking));

            if (Utility.IsNullOrEmpty(userRanking.UserId))
                throw new Exception("userid must be provided.");

            var user = _container.Resolve<IUserProvider>().GetUserByIdentifier(userRanking.UserId);
            if (user == null)
                throw new UserNotExistException(userRanking.UserId);

            // The validator is a named registration keyed by the enum name of Type; for example
            // Type SeasonsByTag resolves the registration named "SeasonsByTag". A validator may
            // rewrite fields of the ranking such as series and season data, so this runs before
            // Complete and before any copy is saved.
            var validator = _container.Resolve<IUserRankingValidator>(userRanking.Type.ToString());
            if (!validator.Validate(userRanking))
                throw new Exception(validator.Message);

            // Complete is applied before the ranking is matched by Id or saved, so both copies
            // below receive its result.
            _container.Resolve<IUserRankingFactory>().Complete(userRanking);

            if(user.Rankings==null)
                user.Rankings = new System.Collections.Generic.List<UserRanking>();

            // Upsert by Id: a new Id is appended. For an existing Id the incoming values are
            // copied onto the entry already in the list, and that object stays in place.
            if (user.Rankings.All(a => a.Id != userRanking.Id))
            {
                user.Rankings.Add(userRanking);
            }
            else
            {
                var ranking = user.Rankings.FirstOrDefault(a => a.Id == userRanking.Id);
                _container.Resolve<IUserRankingCopier>().Copy(userRanking, ranking);
            }

            _container.Resolve<IUserUpdater>().UpdateUser(user);

            // The stored record is upserted the same way. When one exists, the incoming values are
            // copied onto it and that object is saved; otherwise the incoming ranking itself is
            // saved.
            var userRankingElement = _container.Resolve<IUserRankingsProvider>().GetUserRanking(userRanking.Id);
            if (userRankingElement != null)
            {
                _container.Resolve<IUserRankingCopier>().Copy(userRanking, userRankingElement);
                _container.Resolve<IUserRankingUpdater>().Update(userRankingElement);
            }
            else
            {
                _container.Resolve<IUserRankingUpdater>().Update(userRanking);
            }

            // The activity updater is built with the owner injected as its "user" constructor
            // argument. The returned id links the upload and the response below to this activity.
            var activityId = _container.Resolve<IUserRankingActivityUpdater>(GetUserParameter(user)).Add(userRanking.UserId, userRanking.Id);

            // Fire-and-forget: Build does not wait for the upload, and an exception thrown inside
            // it never reaches the caller.
            Task.Run(async () =>
            {
                await Task.Yield();
                _container.Resolve<IUserRankingFileHandler>(GetLoggerParam()).Upload(userRanking.UserId, userRanking.Id, activityId);
            });

            // The response wraps the activity view built from the stored activity data and also
            // returns the updated user and the ranking as passed in.
            var activityData = _container.Resolve<IUserActivitiesProvider>().GetActivityData(activityId);
            return new UserRankingResponse(_container.Resolve<IActivityResponseFactory>().Create(activityData))
            {
                User = user,
                UserRanking = userRanking
            };
        }

        /// <summary>
        /// Supplies this builder's logger for a constructor parameter named "logger" when Unity
        /// builds the resolved type.
        /// </summary>
        public ParameterOverride GetLoggerParam()
        {
            return new ParameterOverride("logger", _logger);
        }

        #region Likes
        /// <summary>
        /// Applies or withdraws one like on a ranking; liker must be an ObjectId string, else
        /// NotSupportedException is thrown. The like goes on the ranking owner's entry for this
        /// ranking (not the liker's) and on the stored ranking, each saved separately. The like
        /// activity is then added or removed according to toLike.
        /// </summary>
        public void Like(string liker, string userRankingId, bool toLike)
        {
            if (!Utility.IsObjectId(liker))
                throw new NotSupportedException(nameof(liker));

            var userRankingElement = _container.Resolve<IUserRankingsProvider>().GetUserRanking(userRankingId);
            if (userRankingElement == null)
                throw new UserRankingNotExistException(userRankingId);

            var user = _container.Resolve<IUserProvider>().GetUserByIdentifier(userRankingElement.UserId);
            if (user == null)
                throw new UserNotExistException(userRankingElement.UserId);

            var elementLikeBuilder = _container.Resolve<IElementLikeBuilder>();

            // GetUserRankingLiked gives the entry for this ranking on the owner's record, and the
            // owner record is saved right after the like is applied to it.
            var queueItem = _container.Resolve<IUserRankingAdderProvider>().GetUserRankingLiked(user, userRankingElement);
            elementLikeBuilder.BuildLike(queueItem, liker, toLike);
            _container.Resolve<IUserUpdater>().UpdateUser(user);

            elementLikeBuilder.BuildLike(userRankingElement, liker, toLike);
            _container.Resolve<IUserRankingUpdater>().Update(userRankingElement);

            // Both branches resolve the same activity updater by the UserRanking name with the
            // owner injected; only Add versus Remove differs.
            if (toLike)
                _container.Resolve<ILikeOnEntityActivityUpdater>(LikeOnEnityActivityType.UserRanking.ToString(), GetUserParameter(user)).Add(userRankingElement.Id, liker);
            else
                _container.Resolve<ILikeOnEntityActivityUpdater>(LikeOnEnityActivityType.UserRanking.ToString(), GetUserParameter(user)).Remove(userRankingElement.Id, liker);
        }

        /// <summary>
        /// Both ids must be ObjectId strings. One LocalComment instance is added to the owner's
        /// entry for the ranking and to the stored ranking, so both carry the same comment Id. The
        /// activity records that Id, the ranking Id and the commentator, and the comment is
        /// returned.
        /// </summary>
        public LocalComment CommentUserRanking(string userRankingId, string commentator, string comment)
        {
            if (!Utility.IsObjectId(commentator))
                throw new NotSupportedException(nameof(commentator));

            if (!Utility.IsObjectId(userRankingId))
                throw new NotSupportedException(nameof(userRankingId));

            var ranking = _container.Resolve<IUserRankingsProvider>().GetUserRanking(userRankingId);
            if (ranking == null)
                throw new UserRankingNotExistException(userRankingId);

            var user = _container.Resolve<IUserProvider>().GetUserByIdentifier(ranking.UserId);
            if (user == null)
                throw new UserNotExistException(ranking.UserId);

            var likedQueue = _container.Resolve<IUserRankingAdderProvider>().GetUserRankingLiked(user, ranking);

            var localComment = _container.Resolve<ICommentFactory>().CreateComment(commentator, comment);

            var elementCommentBuilder = _container.Resolve<IElementCommentBuilder>();
            elementCommentBuilder.AddComment(likedQueue, localComment);
            _container.Resolve<IUserUpdater>().UpdateUser(user);

            elementCommentBuilder.AddComment(ranking, localComment);
            _container.Resolve<IUserRankingUpdater>().Update(ranking);
            _container.Resolve<ICommentOnEntityActivityUpdater>(CommentOnEntityActivityUpdaterType.UserRanking.ToString(), GetUserParameter(user)).Add(localComment.Id, ranking.Id, localComment.Commentator);

            return localComment;
        }

        /// <summary>
        /// Removes a top-level comment by its Guid. An unknown ranking throws, but a comment Id
        /// that is not among the ranking's top-level Comments, or null Comments, returns with no
        /// change.
        /// </summary>
        public void Remove(Guid id, string userRankingId)
        {
            var userRanking = _container.Resolve<IUserRankingsProvider>().GetUserRanking(userRankingId);
            if (userRanking == null)
                throw new UserRankingNotExistException(userRankingId);

            var comment = userRanking.Comments?.FirstOrDefault(a => a.Id == id);
            if (comment == null)
                return;

            var elementCommentBuilder = _container.Resolve<IElementCommentBuilder>();
            // The owner may be missing here without an exception. In that case the user-side
            // removal and the activity removal are skipped, but the stored ranking is still
            // updated.
            var user = _container.Resolve<IUserProvider>().GetUserByIdentifier(userRanking.UserId);

            // The owner's entry is matched by UserRankingId inside
            // InterestedUserRankings.Elements; if none matches, only the stored ranking is
            // changed.
            var queue = user?.InterestedUserRankings.Elements.FirstOrDefault(a => a.UserRankingId == userRankingId);
            if (queue != null)
            {
                elementCommentBuilder.RemoveComment(queue, id);
                _container.Resolve<IUserUpdater>().UpdateUser(user);
            }

            elementCommentBuilder.RemoveComment(userRanking, id);
            _container.Resolve<IUserRankingUpdater>().Update(userRanking);

            if (user == null)
                return;

            _container.Resolve<ICommentOnEntityActivityUpdater>(CommentOnEntityActivityUpdaterType.UserRanking.ToString(), GetUserParameter(user)).Remove(comment.Id);
        }

        #endregion

        #region LikeComment
        /// <summary>
        /// Adds a reply under an existing comment at any depth, located by ICommentRecursiveFinder.
        /// The reply is saved on the stored ranking first. It is then mirrored on the commentator's
        /// own entry for the ranking (not the owner's), under the matching copy of the parent that
        /// GetComment returns.
        /// </summary>
        public LocalComment AddCommentToComment(string userRankingId, Guid commentParentId, string commentator, string comment)
        {
            if (!Utility.IsObjectId(commentator))
                throw new NotSupportedException(nameof(commentator));

            if (!Utility.IsObjectId(userRankingId))
                throw new NotSupportedException(nameof(userRankingId));

            var ranking = _container.Resolve<IUserRankingsProvider>().GetUserRanking(userRankingId);
            if (ranking == null)
                throw new UserRankingNotExistException(userRankingId);

            var user = _container.Resolve<IUserProvider>().GetUserByIdentifier(ranking.UserId);
            if (user == null)
                throw new UserNotExistException(ranking.UserId);

            var elementCommentBuilder = _container.Resolve<IElementCommentBuilder>();
            var localComment = _container.Resolve<ICommentFactory>().CreateComment(commentator, comment);
            var parentComment = _container.Resolve<ICommentRecursiveFinder>().Find(ranking, commentParentId);
            if (parentComment == null)
                throw new UserRankingCommentNotExistException(userRankingId, commentParentId.ToString());

            elementCommentBuilder.AddComment(parentComment, localComment);

            _container.Resolve<IUserRankingUpdater>().Update(ranking);

            // Looked up only after the ranking is saved, so an unknown commentator throws with the
            // reply already persisted on the stored ranking.
            var commentatorUser = _container.Resolve<IUserProvider>().GetUserByIdentifier(commentator);
            if (commentatorUser == null)
                throw new UserNotExistException(commentator);

            var likedQueue = _container.Resolve<IUserRankingAdderProvider>().GetUserRankingLiked(commentatorUser, ranking);
            var likedComment = _container.Resolve<IItemLikedCommentAdderProvider>().GetComment(likedQueue, parentComment);
            elementCommentBuilder.AddComment(likedComment, localComment);

            _container.Resolve<IUserUpdater>().UpdateUser(commentatorUser);
            return localComment;
        }

        /// <summary>
        /// The parent may sit at any depth, but the reply must be one of its direct children;
        /// otherwise an exception is thrown before anything changes.
        /// </summary>
        public void RemoveCommentFromComment(Guid commentId, Guid commentParentId, string userRankingId)
        {
            var userRanking = _container.Resolve<IUserRankingsProvider>().GetUserRanking(userRankingId);
            if (userRanking == null)
                throw new UserRankingNotExistException(userRankingId);

            var comment = _container.Resolve<ICommentRecursiveFinder>().Find(userRanking, commentParentId);
            if(comment==null)
                throw new CommentSeriesNotExistException(userRankingId, commentParentId.ToString());

            var reply = comment.Comments.FirstOrDefault(a => a.Id == commentId);
            if(reply==null)
                throw new Exception($"comment with {commentParentId} does longer contain comment with {commentId}");

            var commentBuilder = _container.Resolve<IElementCommentBuilder>();
            var userProvider = _container.Resolve<IUserProvider>();

            commentBuilder.RemoveComment(comment, commentId);
            _container.Resolve<IUserRankingUpdater>().Update(userRanking);

            // The reply's author owns the mirrored copy. Their record is checked after the ranking
            // update, so a missing author throws with the stored ranking already changed.
            var commentatorUser = userProvider.GetUserByIdentifier(reply.Commentator);
            if (commentatorUser == null)
                throw new Exception($"user with {reply.Commentator} does longer exist");

            var queue = _container.Resolve<IUserRankingAdderProvider>().GetUserRankingLiked(commentatorUser, userRanking);
            // Only top-level comments of the author's entry are matched against the parent Id. A
            // parent nested deeper is not found, and the method ends with the user record
            // unchanged.
            var liked = queue.Comments.FirstOrDefault(a => a.Id == commentParentId);
            if (liked == null)
                return;
            commentBuilder.RemoveComment(liked, commentId);
            _container.Resolve<IUserUpdater>().UpdateUser(commentatorUser);
        }

        /// <summary>
        /// Likes or unlikes a comment at any depth. Here the user is the liker: the like goes on
        /// the matching comment in the liker's own entry for the ranking and on the comment in the
        /// stored ranking, with the user saved first. No activity is recorded.
        /// </summary>
        public void LikeComment(string liker, string userRankingId, Guid commentId, bool tolike)
        {
            if (!Utility.IsObjectId(liker))
                throw new NotSupportedException(nameof(liker));

            var userRanking = _container.Resolve<IUserRankingsProvider>().GetUserRanking(userRankingId);
            if (userRanking == null)
                throw new UserRankingNotExistException(userRankingId);

            var user = _container.Resolve<IUserProvider>().GetUserByIdentifier(liker);
            if (user == null)
                throw new UserNotExistException(liker);

            var comment = _container.Resolve<ICommentRecursiveFinder>().Find(userRanking, commentId);
            if(comment==null)
                throw new UserRankingCommentNotExistException(userRankingId, commentId.ToString());

            var queue = _container.Resolve<IUserRankingAdderProvider>().GetUserRankingLiked(user, userRanking);
            var likedComment = _container.Resolve<IItemLikedCommentAdderProvider>().GetComment(queue, comment);

            var elementLikeBuilder = _container.Resolve<IElementLikeBuilder>();
            elementLikeBuilder.BuildLike(likedComment, liker, tolike);
            _container.Resolve<IUserUpdater>().UpdateUser(user);

            elementLikeBuilder.BuildLike(comment, liker, tolike);
            _container.Resolve<IUserRankingUpdater>().Update(userRanking);
        }
        #endregion

        /// <summary>
        /// Supplies the given user object for a constructor parameter named "user" on the resolved
        /// activity updaters.
        /// </summary>
        protected ParameterOverride GetUserParameter(object user)
        {
            return new ParameterOverride("user", user);
        }
    }
}
