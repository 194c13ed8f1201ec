/*
 * Inserts or updates a UserPost in the UserPosts collection, keyed by its Id.
 */
using System;
using Common.Containers;
using Common.Core.Users.UserPosts.Models;
using Common.Datas;
using Common.Providers.Users;
using Evrifen.Service.Utilities;
using Unity;

namespace Common.Updaters.Users
{
    public class UserPostRankingUpdater : IUserPostUpdater
    {
        private readonly IUnityContainer _container;

        public UserPostRankingUpdater()
        {
            _container = UnityContainerCommon.GetContainer();
        }

        /// <summary>
        /// Id must be non-empty because it decides between update and insert. When a stored post
        /// exists, its UserId must match: a stored u1 against an incoming u2 throws and nothing is
        /// written. When no post is stored, Add is used.
        /// </summary>
        public void Update(UserPost userPost)
        {
            if (userPost == null)
                throw new ArgumentNullException("userPost");

            if (Utility.IsNullOrEmpty(userPost.Id))
                throw new Exception("Cannot save post with empty's id");

            var dbUserPost = _container.Resolve<IUserPostsProvider>()
                .GetUserPost(userPost.Id);

            if (dbUserPost != null)
            {
                if (dbUserPost.UserId != userPost.UserId)
                    throw new Exception(string.Format(
                        "userid must not be changed. last userid {0} and new userid {1}",
                        dbUserPost.UserId, userPost.UserId));
                MongoContext.Instance.UserPosts.Update(userPost);
            }
            else
            {
                MongoContext.Instance.UserPosts.Add(userPost);
            }
        }
    }
}
