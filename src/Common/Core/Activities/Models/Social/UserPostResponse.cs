/*
 * Typed user-post activity entry built from a generic parent response; the constructor stamps the
 * kind, and the post and user are set afterwards.
 */
using Common.Core.Users.UserPosts.Models;
using Common.SharedObject.Conversations;
using System.Runtime.Serialization;

namespace Common.Core.Activities.Models
{
	[DataContract]
	public class UserPostResponse : ActivityResponse
	{
		public UserPostResponse(ActivityResponse parent) : base(parent)
		{
			Type = ActivityModelType.UserPost;
		}

		[DataMember] public UserPost UserPost { get; set; }
		[DataMember] public UserConversations User { get; set; }
	}
}
