/*
 * Base class for actions on one movie in a user's liked-movie list. The constructor finds the
 * target movie in User.Movies by link and resolves the like and comment builders from the shared
 * Unity container. Each public action changes ElementToAdd, or a comment found inside it through
 * the local comment provider, and then calls Commit. Commit saves the whole user document, so
 * every action costs one database write and nothing is batched across calls.
 */
using System;
using System.Linq;
using Common.Containers;
using Common.Datas;
using Common.Exceptions;
using Common.Providers.Users;
using Common.SharedObject;
using Common.SharedObject.Conversations;
using Evrifen.Service.Utilities;
using Unity;
using Unity.Resolution;

namespace Common.Updaters.Notes
{
    public abstract class MovieLikedEvaluatorRepositoryPusher : RepositoryPusher, IEntityNoteActionor
    {
        protected readonly IElementLikeBuilder ElementLikeBuilder;
        protected readonly IElementCommentBuilder ElementCommentBuilder;
        private readonly ILocalCommentProvider _localCommentProvider;

        protected MovieLiked Movie { get; }

        /// <summary>
        /// Fails fast: a null movie list, or a movieUrl that matches no element's GetLink(), throws
        /// before any dependency is resolved. Movie is the first match, so when several elements
        /// share a link the later ones are ignored.
        /// </summary>
        protected MovieLikedEvaluatorRepositoryPusher(UserConversations user,
            IAddableToUserElements element, string movieUrl) : base(user,
            element)
        {
            if (User.Movies == null)
                throw new Exception("User.Movies is null");

            Movie = User.Movies.Elements
                .FirstOrDefault(a => a.GetLink() == movieUrl);

            if (Movie == null)
                throw new Exception(string.Format("{0} is not exist from user's movie list", movieUrl));


            ElementLikeBuilder = UnityContainerCommon.GetContainer().Resolve<IElementLikeBuilder>();
            ElementCommentBuilder = UnityContainerCommon.GetContainer().Resolve<IElementCommentBuilder>();
            // _localCommentProvider is created only when ElementToAdd implements ICommentables,
            // and it is bound to that element through the constructor parameter named
            // commentables. Otherwise it stays null, and LikeComment, AddCommentToComment and
            // RemoveCommentFromComment all depend on it.
            var commentAble = ElementToAdd as ICommentables;
            if (commentAble == null) return;
            
            _localCommentProvider = UnityContainerCommon.GetContainer().Resolve<ILocalCommentProvider>(
                new ParameterOverride("commentables", commentAble)
                );


        }

        /// <summary>
        /// Overwrites the element's Comment, stamps Date with local time (DateTime.Now), then
        /// saves. An ElementToAdd that is not an ElementBaseLiked raises InvalidCastException
        /// before anything changes.
        /// </summary>
        public void AddDescription(string description)
        {
            var element = ElementToAdd as ElementBaseLiked;
            if (element == null) throw new InvalidCastException("ElementToAdd");

            element.Comment = description;
            element.Date = DateTime.Now;
            Commit();
        }

        public void Like(string liker, bool toLike)
        {


            ElementLikeBuilder.BuildLike(ElementToAdd as ElementBaseLiked, liker, toLike);
            Commit();
        }

        public void AddComment(LocalComment localComment)
        {
            ElementCommentBuilder.AddComment(ElementToAdd as ElementBaseLiked, localComment);
            Commit();
        }

        public void RemoveComment(Guid commentId)
        {
            ElementCommentBuilder.RemoveComment(ElementToAdd as ElementBaseLiked, commentId);
            Commit();
        }


        /// <summary>
        /// Each comment-thread method looks up its target comment by id through the provider,
        /// applies the builder to that comment rather than to the element, and then saves the user.
        /// </summary>
        public void LikeComment(Guid commentId, string liker, bool toLike)
        {
            ElementLikeBuilder.BuildLike(_localCommentProvider.GetComment(commentId), liker, toLike);

            Commit();
        }

        public void AddCommentToComment(Guid commentId, LocalComment localComment)
        {
            ElementCommentBuilder.AddComment(_localCommentProvider.GetComment(commentId),
                localComment);
            Commit();
        }


        public void RemoveCommentFromComment(Guid commentParentId, Guid commentId)
        {
            ElementCommentBuilder.RemoveComment(
                _localCommentProvider.GetComment(commentParentId)
                , commentId);
            Commit();
        }
    }
}
