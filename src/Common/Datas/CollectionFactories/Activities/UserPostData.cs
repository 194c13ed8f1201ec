/*
 * Activity record for a user post: the parent goes to the ActivityData constructor, after which
 * Type is set to UserPost.
 */
using System.Runtime.Serialization;

using Common.Core.Activities.Models;

namespace Common.Datas.CollectionFactories.Activities
{
  [DataContract]
  public class UserPostData : ActivityData, IExtrableUserPost
  {
    public UserPostData(ActivityData parent) : base(parent)
    {
      Type = ActivityModelType.UserPost;
    }

    [DataMember]
    public string UserPostId { get; set; }
  }
}
