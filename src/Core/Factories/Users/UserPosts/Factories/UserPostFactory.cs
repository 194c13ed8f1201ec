/*
 * Builds a new UserPost for a user, with a freshly generated MongoDB ObjectId string as its Id and
 * the current local time, not UTC, as its Date.
 */
using Common.Core.Users.UserPosts.Models;
using MongoDB.Bson;
using System;

namespace Common.Core.Users.UserPosts.Models
{
    /// <inheritdoc />
    public class UserPostFactory : IUserPostFactory
    {
        /// <inheritdoc />
        public UserPost Create (string userId, string title, string description)
        {
            // Photos is not set here, so it stays null.
            return new UserPost
            {
                Id = ObjectId.GenerateNewId ().ToString (),
                Date = DateTime.Now,
                UserId = userId,
                Title = title,
                Description = description
            };
        }
    }
}
