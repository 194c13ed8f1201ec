/*
 * News subtype built from an existing News by copying each field. The lists are assigned by
 * reference, so the UserNews shares its images, comments and likes with the source.
 */
using System;
using System.Runtime.Serialization;

namespace Common.SharedObject.ENews
{
    /// <summary>
    /// A news as it is given to a user
    /// </summary>
    [Serializable]
    [DataContract]
    public class UserNews : News
    {
        public UserNews()
        {
        }

        public UserNews(News news)
        {
            Id = news.Id;
            UpdatedDate = news.UpdatedDate;
            Title = news.Title;
            Content = news.Content;
            Link = news.Link;
            Images = news.Images;
            Date = news.Date;
            Comments = news.Comments;
            Likes = news.Likes;
        }
    }
}
