/*
 * Typed comment-on-season activity entry: the constructor passes the parent to the base and stamps
 * the kind, and the comment, series, season and commentator stay null until a caller sets them.
 */
using System;
using System.Runtime.Serialization;
using Common.SharedObject;
using Common.SharedObject.Conversations;
using Common.SharedObject.ESeries;

namespace Common.Core.Activities.Models
{
	[DataContract]
	public class CommentOnSeasonResponse : ActivityResponse
	{
		public CommentOnSeasonResponse(ActivityResponse parent) : base(parent)
		{
			Type = ActivityModelType.CommentOnSeason;
		}

		[DataMember] public LocalComment Comment { get; set; }
		[DataMember] public Series Series { get; set; }
		[DataMember] public Season Season { get; set; }
		[DataMember] public UserConversations Commentator { get; set; }
	}
}
