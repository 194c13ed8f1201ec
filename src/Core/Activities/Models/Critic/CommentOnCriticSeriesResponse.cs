/*
 * Typed entry for a comment on a critic of a series, in the Critics sub-namespace; it holds the
 * critic, the comment, the series, the commenting and critic users and photos, all null until set.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Common.SharedObject;
using Common.SharedObject.Conversations;
using Common.SharedObject.ESeries;

namespace Common.Core.Activities.Models.Critics
{
	[DataContract]
	public class CommentOnCriticSeriesResponse : ActivityResponse
	{
		public CommentOnCriticSeriesResponse(ActivityResponse parent)
			: base(parent)
		{
			Type = ActivityModelType.CommentOnCriticSeries;
		}

		[DataMember] public EvaluatedItem Critic { get; set; }
		[DataMember] public LocalComment Comment { get; set; }
		[DataMember] public Series Series { get; set; }
		[DataMember] public UserConversations Commentator { get; set; }
		[DataMember] public UserConversations CriticUser { get; set; }
		[DataMember] public List<Photo> Photos { get; set; }
	}
}
