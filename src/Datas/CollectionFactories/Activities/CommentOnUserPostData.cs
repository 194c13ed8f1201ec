/*
 * Activity for a comment on a user post, holding only the comment's Guid and the commenting user's
 * id.
 */
using System;
using System.Runtime.Serialization;
using Common.Core.Activities.Models;

namespace Common.Datas.CollectionFactories.Activities
{
	/// <summary>
	/// SerializableAttribute is not inherited from ActivityData, so this class repeats it.
	/// </summary>
	[Serializable]
	[DataContract]
	public class CommentOnUserPostData : ActivityData, IExtrableElement
	{
		public CommentOnUserPostData(ActivityData parent)
			: base(parent)
		{
			Type = ActivityModelType.CommentOnUserPost;
		}

		[DataMember]
		public Guid CommentId { get; set; }

		[DataMember]
		public string CommentatorId { get; set; }
	}
}
