/*
 * Tests the user post handler end to end against the Mongo store: writing, editing, liking,
 * commenting, answering and removing, then reading the post back through the post provider, the
 * author's user record and the activity collection. A second test checks that actions on unknown
 * users, posts or comments throw and leave the post unchanged. Each test makes its own accounts
 * with unique logins, so runs do not clash.
 */
using System;
using System.Linq;
using Common.Containers;
using Common.Core.Activities.Models;
using Common.Core.Users.UserPosts.Builders;
using Common.Core.Users.UserPosts.Models;
using Common.Datas;
using Common.Datas.CollectionFactories.Activities;
using Common.Exceptions;
using Common.Providers.Users;
using MongoDB.Bson;
using NLog;
using Unity;
using Unity.Resolution;
using Xunit;

namespace Common.Tests.Posts
{
    public class UserPostsTests
    {
        private static readonly IUnityContainer Container = UnityContainerCommon.GetContainer();
        /// <summary>
        /// Each access resolves a new handler and overrides the constructor parameter named
        /// "logger" with this class's NLog logger.
        /// </summary>
        private static IUserPostHandler Handler => Container.Resolve<IUserPostHandler>(new ParameterOverride("logger", LogManager.GetCurrentClassLogger()));

        /// <summary>
        /// Creates an account with a unique login and mail address and returns its id, which the
        /// handler calls take as the user.
        /// </summary>
        private static string NewUser() =>
            MongoContext.Instance.UserConversationFactory.CreateAccount("U" + Guid.NewGuid().ToString("N"), "Poster", Guid.NewGuid().ToString("N") + "@mail.test", new byte[] { 1 }, new byte[] { 2 });

        [Fact]
        public void PostIsWrittenEditedLikedCommentedAndReadBack()
        {
            var alice = NewUser();
            var bob = NewUser();
            var handler = Handler;
            var response = (UserPostResponse)handler.Build(alice, "Hello", "first post");
            var postId = response.UserPost.Id;
            Assert.Equal(ActivityModelType.UserPost, response.Type);
            // An edit names both the post and the activity id returned by Build.
            handler.UpdateByActivity(alice, postId, "Hello again", "edited", response.Id);

            handler.Like(bob, postId, true);
            // The returned comment's Id addresses it in the answer, like, removal and activity
            // checks.
            var comment = handler.CommentUserPost(postId, bob, "nice");
            var answer = handler.AddCommentToComment(postId, comment.Id, alice, "thanks");
            handler.LikeComment(alice, postId, comment.Id, true);

            // The post is read back through the provider, not through the handler, so these
            // asserts see what was stored.
            var post = Container.Resolve<IUserPostsProvider>().GetUserPosts(new[] { postId }).Single();
            Assert.Equal(new[] { "Hello again", "edited" }, new[] { post.Title, post.Description });
            Assert.Equal(bob, post.Likes.Single().Liker);
            Assert.Equal("thanks", post.Comments.Single().Comments.Single().Comment);
            Assert.Equal(alice, post.Comments.Single().Likes.Single().Liker);
            // The author's user record keeps its own copy of the posts, and the edit must reach
            // that copy too.
            var user = Container.Resolve<IUserProvider>().GetUserByIdentifier(alice);
            Assert.Equal("edited", user.Posts.Single().Description);
            // Bob's like and comment are filed under the author's UserId; the liker is kept in
            // LikerId.
            var activities = MongoContext.Instance.Activities.GetCollectionQuery().Where(a => a.UserId == alice).ToList();
            Assert.Equal(response.Id, activities.OfType<UserPostData>().Single(a => a.UserPostId == postId).Id);
            Assert.Equal(bob, activities.OfType<LikeOnUserPostData>().Single().LikerId);
            Assert.Equal(comment.Id, activities.OfType<CommentOnUserPostData>().Single().CommentId);

            // The answer is removed first, then the comment, then the like is withdrawn with
            // false.
            handler.RemoveCommentFromComment(answer.Id, comment.Id, postId);
            handler.Remove(comment.Id, postId);
            handler.Like(bob, postId, false);
            post = Container.Resolve<IUserPostsProvider>().GetUserPost(postId);
            Assert.Empty(post.Comments);
            Assert.Empty(post.Likes);
            activities = MongoContext.Instance.Activities.GetCollectionQuery().Where(a => a.UserId == alice).ToList();
            Assert.Empty(activities.OfType<LikeOnUserPostData>());
            Assert.Empty(activities.OfType<CommentOnUserPostData>());
            // The comment must also be gone from the copy held in the author's
            // InterestedUserPosts.
            Assert.Empty(Container.Resolve<IUserProvider>().GetUserByIdentifier(alice).InterestedUserPosts.Elements.Single().Comments);
        }

        [Fact]
        public void PostActionsRefuseUnknownUsersPostsAndComments()
        {
            var alice = NewUser();
            var handler = Handler;
            var response = (UserPostResponse)handler.Build(alice, "Hello", "post");
            var postId = response.UserPost.Id;
            var unknown = ObjectId.GenerateNewId().ToString();

            Assert.Throws<UserNotExistException>(() => handler.Build(unknown, "t", "d"));
            // An empty description is refused with ArgumentNullException.
            Assert.Throws<ArgumentNullException>(() => handler.Build(alice, "t", ""));
            Assert.Throws<PostNotExistException>(() => handler.UpdateByActivity(NewUser(), postId, "t", "stolen", response.Id));
            Assert.Throws<PostNotExistException>(() => handler.Like(alice, unknown, true));
            Assert.Throws<PostNotExistException>(() => handler.CommentUserPost(unknown, alice, "x"));
            // A user id that is not an ObjectId string raises NotSupportedException rather than
            // UserNotExistException.
            Assert.Throws<NotSupportedException>(() => handler.CommentUserPost(postId, "not-an-id", "x"));
            // A random Guid names no comment, so answering it and liking it both throw
            // UserPostCommentNotExistException.
            Assert.Throws<UserPostCommentNotExistException>(() => handler.AddCommentToComment(postId, Guid.NewGuid(), alice, "x"));
            Assert.Throws<UserPostCommentNotExistException>(() => handler.LikeComment(alice, postId, Guid.NewGuid(), true));
            Assert.Equal("post", Container.Resolve<IUserPostsProvider>().GetUserPost(postId).Description);
        }
    }
}
