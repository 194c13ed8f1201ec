/*
 * Handles comments on a person and mirrors each change onto the user's own PersonLiked copy of
 * that person, so the same LocalComment lives both in the person and in the user's Persons list.
 * Each operation loads the person and the user and changes both comment trees through
 * IElementCommentBuilder. It then saves the user through IUserUpdater and the person through the
 * Normal IPersonUpdater. For top-level comments it also adds or removes a comment activity.
 * Replies are located on the person with ICommentRecursiveFinder and matched on the user side
 * through IItemLikedCommentAdderProvider.
 */
using System;
using System.Linq;
using Common.Exceptions;
using Common.Factories;
using Common.Updaters._Series;
using Common.Updaters.Activities;
using Common.Updaters.Movies;
using Common.Updaters.Notes;
using Evrifen.Service.Utilities;
using Unity;
using Common.Providers.Persons;
using Common.Providers.Users;
using Common.SharedObject.Conversations;
using Common.SharedObject.Persons;
using Common.Updaters.Persons;
using ICommentFactory = Common.Updaters.Notes.ICommentFactory;
using Common.Containers;

namespace Common.Updaters.Persons
{
    public class PersonCommentHandler:ItemCommentHandler,Common.Updaters.Comments.IEntityCommentHandler
    {
        /// <summary>
        /// Adds a top-level comment. The commentator must pass Utility.IsObjectId, and a missing
        /// person or user throws before anything changes.
        /// </summary>
        public SharedObject.LocalComment AddComment(string identifier, string entityId, string comment)
        {
            //check if identifier is user
            if (!Utility.IsObjectId(identifier)) throw new NotSupportedException(nameof(identifier));

            // entity 
            var entity = Container.Resolve<IPersonsProvider>().GetPersonById(entityId);

            if (entity == null) throw new PersonNotExistException(entityId);

            // user
            var user = Container.Resolve<IUserProvider>().GetUserByIdentifier(identifier);

            if (user == null) throw new UserNotExistException(identifier);


            // get user starred
            var userEntity = Container.Resolve<IPersonLikedAdderProvider>().GetPerson(user, entity);

            // local comment
            var localComment = Container.Resolve<ICommentFactory>().CreateComment(identifier, comment);

            // add comment
            var commentBuilder = Container.Resolve<IElementCommentBuilder>();

            // The same LocalComment instance, with one Guid, goes to both the person and the
            // user's copy, so Remove can later match both by id. GetPerson above appends a new
            // PersonLiked to user.Persons when none matched, and UpdateUser saves it.
            commentBuilder.AddComment(entity, localComment);

            commentBuilder.AddComment(userEntity, localComment);

            // update user
            Container.Resolve<Common.Updaters.Users.IUserUpdater>().UpdateUser(user);

            // update db
            Container.Resolve<IPersonUpdater>(EntityUpdaterType.Normal.ToString()).Update(entity);

            // update activity 
            Container
                .Resolve<ICommentOnEntityActivityUpdater>(CommentOnEntityActivityUpdaterType.Person.ToString(),
                    GetUserParameter(user))
                .Add(localComment.Id, entityId, localComment.Commentator);

            // The comment is returned after both records are saved and the activity, keyed by the
            // comment id, has been added.
            return localComment;
        }

        /// <summary>
        /// Removes a top-level comment by id. After the person is loaded, an id with no match on
        /// the person returns without changing anything.
        /// </summary>
        public void Remove(Guid id, string entityId)
        {
            var entity = Container.Resolve<IPersonsProvider>().GetPersonById(entityId);

            if (entity == null) throw new PersonNotExistException(entityId);

            var localComment = entity.Comments?.FirstOrDefault(a => a.Id==id);

            if (localComment == null) return;

            var commentBuilder = Container.Resolve<IElementCommentBuilder>();

            // The user is found from the stored Commentator, not from the caller, so it is the
            // author's copy that gets cleaned up.
            var user = Container.Resolve<IUserProvider>().GetUserByIdentifier(localComment.Commentator);

            // The user's PersonLiked is matched by link without creating one. If the user or that
            // entry is missing, only the person side changes.
            var userEntity = user?.Persons?.Elements.FirstOrDefault(a => a.GetLink() == entity.GetLink());

            if (userEntity!=null)
            {
                commentBuilder.RemoveComment(userEntity, id);

                // update user
                Container.Resolve<Common.Updaters.Users.IUserUpdater>().UpdateUser(user);
            }

            commentBuilder.RemoveComment(entity, id);

            // update db
            Container.Resolve<IPersonUpdater>(EntityUpdaterType.Normal.ToString()).Update(entity);

            // Without a user the activity cannot be resolved, so it is left alone; the person has
            // already been saved by this point.
            if (user == null) return;

            Container.Resolve<ICommentOnEntityActivityUpdater>(CommentOnEntityActivityUpdaterType.Person.ToString(), GetUserParameter(user)).Remove(localComment.Id);
        }


        /// <summary>
        /// Adds a reply under the comment commentParentId, which ICommentRecursiveFinder locates in
        /// the person's comment tree. An unknown parent throws CommentNewsNotExistException.
        /// </summary>
        public SharedObject.LocalComment AddCommentToComment(string entityId, Guid commentParentId, string commentator, string comment)
        {
            // check if identifier is user
            if (!Utility.IsObjectId(commentator)) throw new NotSupportedException(nameof(commentator));

            // entity
            var entity = Container.Resolve<IPersonsProvider>().GetPersonById(entityId);
            if (entity == null) throw new PersonNotExistException(entityId);

            // commentable
            var commentBuilder = Container.Resolve<IElementCommentBuilder>();

            // user provider
            var userProvider = Container.Resolve<IUserProvider>();

            // local comment adopt identifier
            var localComment = Container.Resolve<ICommentFactory>().CreateComment(commentator, comment);

            // find comment for entity
            var commentRecursive = Container.Resolve<ICommentRecursiveFinder>().Find(entity, commentParentId);

            if (commentRecursive == null)
                throw new CommentNewsNotExistException(entityId, commentParentId.ToString());

            // The person is saved before the user is looked up, so a missing user throws only
            // after the reply is already stored on the person.
            commentBuilder.AddComment(commentRecursive, localComment);

            // update db
            Container.Resolve<IPersonUpdater>(EntityUpdaterType.Normal.ToString()).Update(entity);

            // user activity
            var user = userProvider.GetUserByIdentifier(commentator);

            if (user == null) throw new UserNotExistException(commentator);

            // user person
            var userPerson = Container.Resolve<IPersonLikedAdderProvider>().GetPerson(user, entity);

            if (userPerson == null) throw new Exception($"userPerson with  {entity.Link} does longer exist");

            // comment for user 
            var commentRecursiveUser = Container.Resolve<IItemLikedCommentAdderProvider>().GetComment(userPerson, commentRecursive);

            // When the user's copy has no matching parent comment, the reply exists only on the
            // person and the user is not saved.
            if (commentRecursiveUser==null) return localComment;

            commentBuilder.AddComment(commentRecursiveUser, localComment);

            Container.Resolve<Common.Updaters.Users.IUserUpdater>().UpdateUser(user);

            return localComment;
        }

        /// <summary>
        /// Deletes a reply directly under the given parent. The reply must exist there, because its
        /// Commentator decides which user's copy is updated.
        /// </summary>
        public void RemoveCommentFromComment(Guid commentId, Guid commentParentId, string entityId)
        {
            // entity
            var entity = Container.Resolve<IPersonsProvider>().GetPersonById(entityId);
            if (entity == null) throw new PersonNotExistException(entityId);

            // comment for entity
            var commentRecursive = Container.Resolve<ICommentRecursiveFinder>().Find(entity, commentParentId);
            if (commentRecursive == null)
                throw new CommentNewsNotExistException(entityId, commentParentId.ToString());

            // comment to be deleted
            var commentRecursiveDelete = commentRecursive.Comments.FirstOrDefault(a => a.Id == commentId);

            if (commentRecursiveDelete == null)
                throw new Exception($"comment with {commentParentId} does longer contain comment with {commentId}");

            // commentable
            var commentBuilder = Container.Resolve<IElementCommentBuilder>();

            // user provider
            var userProvider = Container.Resolve<IUserProvider>();

            // delete comment
            commentBuilder.RemoveComment(commentRecursive, commentId);

            // update db
            Container.Resolve<IPersonUpdater>(EntityUpdaterType.Normal.ToString()).Update(entity);

            // user activity
            var user = userProvider.GetUserByIdentifier(commentRecursiveDelete.Commentator);

            // At this point the person is already saved without the reply, so this throw leaves
            // the user's copy unchanged.
            if (user == null) throw new UserNotExistException(commentRecursiveDelete.Commentator);

            // user person
            var userEntity = Container.Resolve<IPersonLikedAdderProvider>().GetPerson(user, entity);

            // commentuser
            var commentRecursiveUser = userEntity.Comments.FirstOrDefault(a => a.Id == commentParentId);

            // Only the user's top-level comments are searched for the parent id. If none matches,
            // the user is not saved.
            if (commentRecursiveUser != null)
            {
                commentBuilder.RemoveComment(commentRecursiveUser, commentId);

                Container.Resolve<Common.Updaters.Users.IUserUpdater>().UpdateUser(user);
            }
        }


        /// <summary>
        /// Likes or unlikes a comment in the person's tree on behalf of identifier, and mirrors the
        /// change on the matching comment in the user's copy.
        /// </summary>
        public void LikeComment(string identifier,string entityId,Guid commentId,bool tolike)
        {
            // check if user exists
            if (!Utility.IsObjectId(identifier)) throw new NotSupportedException(nameof(identifier));

            var entity = Container.Resolve<IPersonsProvider>().GetPersonById(entityId);

            if (entity == null) throw new PersonNotExistException(entityId);

            var user = Container.Resolve<IUserProvider>().GetUserByIdentifier(identifier);

            if(user==null) throw new UserNotExistException(identifier);

            var localComment = Container.Resolve<Common.Updaters.Movies.ICommentRecursiveFinder>().Find(entity, commentId);

            if (localComment==null) throw new CommentPersonNotExistException(entityId,commentId.ToString());

            // user entity
            var userEntity = Container.Resolve<IPersonLikedAdderProvider>().GetPerson(user, entity);

            // liking on comment on user's entity
            var localCommentUser = Container.Resolve<IItemLikedCommentAdderProvider>().GetComment(userEntity, localComment);

            // Both sides use the same builder, which adds at most one like per liker and, on
            // unlike, removes every like by that liker.
            var likeBuilder = Container.Resolve<IElementLikeBuilder>();

            likeBuilder.BuildLike(localCommentUser, identifier, tolike);

            // The user is saved before the person, and no activity entry is written for comment
            // likes.
            Container.Resolve<Common.Updaters.Users.IUserUpdater>().UpdateUser(user);

            likeBuilder.BuildLike(localComment, identifier, tolike);

            Container.Resolve<IPersonUpdater>(EntityUpdaterType.Normal.ToString()).Update(entity);
        }
    }
}
