/*
 * Activity record for a like on a user post: the parent goes to the ActivityData constructor,
 * after which Type is set to LikeOnUserPost.
 */
using System.Runtime.Serialization;

using Common.Core.Activities.Models;

namespace Common.Datas.CollectionFactories.Activities
{
  [DataContract]
  public class LikeOnUserPostData : ActivityData, IExtrableUserPost
  {
    public LikeOnUserPostData(ActivityData parent) : base(parent)
    {
      Type = ActivityModelType.LikeOnUserPost;
    }

    [DataMember]
    public string UserPostId { get; set; }
    [DataMember]
    public string LikerId { get; set; }
  }
}
