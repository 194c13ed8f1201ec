/*
 * Handles comments on news items: adding and removing top-level comments, adding and removing
 * replies under any comment, and liking comments. Each method loads the news through
 * INewsProvider, changes its comment tree through the resolved builders, and writes the whole news
 * item back through INewsUpdater. Only the top-level add and remove also update the commentator's
 * activity record, which is resolved by the News name with a user parameter from the inherited
 * GetUserParameter. Dependencies are resolved from the inherited Container on every call.
 */
using Common.Exceptions;
using Common.Providers.FNews;
using Common.Providers.Users;
using Common.SharedObject;
using Common.Updaters.Activities;
using Common.Updaters.Comments;
using Common.Updaters.Movies;
using Common.Updaters.Notes;
using Evrifen.Service.Utilities;
using System;
using System.Linq;
using Unity;

namespace Common.Updaters._News
{
    public class NewsCommentHandler : ItemCommentHandler, IEntityCommentHandler
    {
        /// <summary>
        /// The commentator must be a non-empty, ObjectId-format id of an existing user, and the
        /// news must exist. The comment is created with user.Id from the loaded user, not the raw
        /// argument. The news is saved before the activity entry is added, so an activity failure
        /// leaves the comment stored.
        /// </summary>
        public LocalComment AddComment(string commentator, string entityId, string comment)
        {
            #region Check
            if (Utility.IsNullOrEmpty(commentator)) throw new ArgumentNullException("commentator");
            if(!Utility.IsObjectId(commentator)) throw new NotSupportedException("commentator");

            if (Utility.IsNullOrEmpty(entityId))
                throw new ArgumentNullException("entityId");

            if (Utility.IsNullOrEmpty(comment))
                throw new ArgumentNullException("comment");
            #endregion

            var user = Container.Resolve<IUserProvider>().GetUserByIdentifier(commentator);

            if (user == null) throw new UserNotExistException(commentator);

            var news = Container.Resolve<INewsProvider>().GetNews(entityId);
            if (news == null) throw new NewsNotExistException(entityId);

            var localComment = Container.Resolve<ICommentFactory>().CreateComment(user.Id, comment);


            Container.Resolve<IElementCommentBuilder>().AddComment(news, localComment);
            
            Container.Resolve<INewsUpdater>().Update(news);
            Container.Resolve<ICommentOnEntityActivityUpdater>(
                CommentOnEntityActivityUpdaterType.News.ToString(),
                GetUserParameter(user))
                .Add(localComment.Id, entityId, localComment.Commentator);


            
            return localComment;
        }

        /// <summary>
        /// Searches only news.Comments, the top level, for id; an unknown id or a null comment list
        /// returns quietly. After the removal is saved, a commentator who no longer exists skips
        /// the activity cleanup without an error.
        /// </summary>
        public void Remove(Guid id, string entityId)
        {
            #region Check

            if (Utility.IsNullOrEmpty(entityId))
                throw new ArgumentNullException("entityId");

            #endregion



            var news = Container.Resolve<INewsProvider>().GetNews(entityId);
            if (news == null) throw new NewsNotExistException(entityId);

          

            var localComment = news.Comments?.FirstOrDefault(a => a.Id == id);
            if (localComment == null) return;

            Container.Resolve<IElementCommentBuilder>().RemoveComment(news, id);

            Container.Resolve<INewsUpdater>().Update(news);


            var user = Container.Resolve<IUserProvider>()
                .GetUserByIdentifier(localComment.Commentator);


            if (user == null)
                return;



            Container.Resolve<ICommentOnEntityActivityUpdater>(
                CommentOnEntityActivityUpdaterType.News.ToString(),
                GetUserParameter(user)).Remove(localComment.Id);

        }

        /// <summary>
        /// The parent is found with ICommentRecursiveFinder, so it may sit at any depth. The reply
        /// uses the commentator argument as given: no user lookup is made and no activity entry is
        /// written. A missing parent throws CommentSeriesNotExistException.
        /// </summary>
        public LocalComment AddCommentToComment(string entityId, Guid commentParentId,
            string commentator,  string comment)
        {
            #region Check

            if (Utility.IsNullOrEmpty(entityId))
                throw new ArgumentNullException("entityId");

            if (Utility.IsNullOrEmpty(comment))
                throw new ArgumentNullException("comment");

            if (!Utility.IsObjectId(commentator))
                throw new NotSupportedException("commentator");

            #endregion



            var news = Container.Resolve<INewsProvider>().GetNews(entityId);
            if (news == null) throw new NewsNotExistException(entityId);

            var localComment =  Container.Resolve<ICommentRecursiveFinder>().Find(news, commentParentId);
            if (localComment == null) throw new CommentSeriesNotExistException(entityId, commentParentId.ToString());


            var localItemComment = Container.Resolve<ICommentFactory>()
                .CreateComment(commentator, comment);

            Container.Resolve<IElementCommentBuilder>().AddComment( localComment,
                localItemComment);

            Container.Resolve<INewsUpdater>().Update(news);
            
            
            return localItemComment;

        }

        /// <summary>
        /// Finds the parent at any depth and removes the child with commentId from it. A missing
        /// parent throws, while an unknown child id is left to RemoveComment. No activity is
        /// touched.
        /// </summary>
        public void RemoveCommentFromComment(Guid commentId, Guid commentParentId,
            string entityId)
        {
            #region Check

            if (Utility.IsNullOrEmpty(entityId))
                throw new ArgumentNullException("entityId");

            #endregion


            var news = Container.Resolve<INewsProvider>().GetNews(entityId);
            if (news == null) throw new NewsNotExistException(entityId);
       

           var localComment =  Container.Resolve<ICommentRecursiveFinder>().Find(news, commentParentId);
            if (localComment == null)
                throw new CommentNewsNotExistException(entityId, commentParentId.ToString());

            Container.Resolve<IElementCommentBuilder>().RemoveComment(localComment, commentId);
            Container.Resolve<INewsUpdater>().Update(news);
        }

        /// <summary>
        /// Checks run in order: identifier format, news, user, then the comment at any depth. Each
        /// failure throws before anything changes. BuildLike decides the effect of tolike, adding
        /// the like when it is true and taking it away when false.
        /// </summary>
        public void LikeComment(string identifier, string entityId, Guid commentId, bool tolike)
        {
            if (!Utility.IsObjectId(identifier)) throw new NotSupportedException("identifier");

            var news = Container.Resolve<INewsProvider>().GetNews(entityId);
            if (news == null) throw new NewsNotExistException(entityId);

            var user = Container.Resolve<IUserProvider>()
                .GetUserByIdentifier(identifier);

            if (user == null) throw new UserNotExistException(identifier);


            var localComment =  Container.Resolve<ICommentRecursiveFinder>().Find(news, commentId);
            if (localComment == null) throw new CommentNewsNotExistException(entityId, commentId.ToString());

            Container.Resolve<IElementLikeBuilder>().BuildLike(localComment, identifier, tolike);


            Container.Resolve<INewsUpdater>().Update(news);

        }
    }
}
