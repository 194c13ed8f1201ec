/*
 * Fetches user posts from MongoDB, either one by its id or a batch by a list of ids.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Core.Users;
using Common.Core.Users.UserPosts.Models;
using Common.Datas;
using Evrifen.Service.Utilities;
using MongoDB.Driver.Linq;

namespace Common.Providers.Users
{
    public class UserPostsProvider : IUserPostsProvider
    {
        public UserPost GetUserPost(string postId)
        {
            if (Utility.IsNullOrEmpty(postId))
                throw new ArgumentNullException(nameof(postId));

            // Returns null when no post has this id; SingleOrDefault throws if more than one does.
            return MongoContext.Instance.UserPosts.GetCollectionQuery().SingleOrDefault(a =>
                a.Id == postId);
        }

        public List<UserPost> GetUserPosts(IEnumerable<string> posts)
        {
            // A null list yields an empty result; ids with no matching post are simply absent from
            // the output.
            if (posts == null)
                return new List<UserPost>();
            return
                MongoContext.Instance.UserPosts.GetCollectionQuery()
                    .Where(a => posts.Contains(a.Id)).ToList();
        }
    }

}
