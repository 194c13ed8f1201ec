/*
 * Typed comment-on-series activity entry built from a generic parent response; because the class
 * is a DataContract, only its DataMember-marked properties, here the comment, series and
 * commentator, are serialized from this class.
 */
using Common.SharedObject;
using Common.SharedObject.Conversations;
using Common.SharedObject.ESeries;
using System.Runtime.Serialization;
using Series = Common.SharedObject.ESeries.Series;

namespace Common.Core.Activities.Models
{
	[DataContract]
	public class CommentOnSeriesResponse : ActivityResponse
	{
		public CommentOnSeriesResponse(ActivityResponse parent) : base(parent)
		{
			Type = ActivityModelType.CommentOnSeries;
		}

		[DataMember] public LocalComment Comment { get; set; }
		[DataMember] public Series Series { get; set; }
		[DataMember] public UserConversations Commentator { get; set; }
	}
}
