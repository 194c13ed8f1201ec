/*
 * Activity record for a comment on a user post. It hands the parent activity to the ActivityData
 * constructor, then fixes Type; the three ids are serialized through the data contract.
 */
using System;
using System.Runtime.Serialization;

using Common.Core.Activities.Models;

namespace Common.Datas.CollectionFactories.Activities
{
  [DataContract]
  public class CommentOnUserPostData : ActivityData, IExtrableUserPost, IExtrableComment
  {
    /// <summary>
    /// The base constructor runs first, so this Type assignment wins over anything set from parent.
    /// </summary>
    public CommentOnUserPostData(ActivityData parent) : base(parent)
    {
      Type = ActivityModelType.CommentOnUserPost;
    }

    [DataMember]
    public string UserPostId { get; set; }

    [DataMember]
    public Guid CommentId { get; set; }

    [DataMember]
    public string CommentatorId { get; set; }

  }
}
