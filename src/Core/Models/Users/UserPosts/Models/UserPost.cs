/*
 * Holds one user post as a data contract: title, description, date, author id, photos, likes and
 * comments.
 */
using Common.Core.Activities;
using Common.SharedObject;
using Common.Updaters.Notes;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Common.Core.Users.UserPosts.Models
{
    /// <summary>
    /// Represents UserPost.
    /// </summary>
    [DataContract]
    public class UserPost : Data, ILikeables, ICommentables, IActivityEntityItem
    {
        /// <summary>
        /// Likes and Comments start as empty lists, so a new post can take likes and comments at
        /// once.
        /// </summary>
        public UserPost()
        {
            Likes = new List<Like>();
            // Photos gets no list here and stays null until it is assigned.
            Comments = new List<LocalComment>();
        }
        [DataMember]
        public string Title { get; set; }

        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public DateTime Date { get; set; }

        /// <summary>
        /// Id of the user who wrote the post, as passed to UserPostFactory.Create.
        /// </summary>
        [DataMember]
        public string UserId { get; set; }

        [DataMember]
        public List<Photo> Photos { get; set; }

        [DataMember]
        public List<Like> Likes { get; set; }

        [DataMember]
        public List<LocalComment> Comments { get; set; }
    }
}
