/*
 * Typed entry for a comment on a critic of a season, in the Critics sub-namespace; it holds the
 * critic, the comment, series and season, the commenting and critic users and photos.
 */
using Common.SharedObject;
using Common.SharedObject.Conversations;
using Common.SharedObject.ESeries;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Series = Common.SharedObject.ESeries.Series;

namespace Common.Core.Activities.Models.Critics
{
	[DataContract]
	public class CommentOnCriticSeasonResponse : ActivityResponse
	{
		public CommentOnCriticSeasonResponse(ActivityResponse parent)
			: base(parent)
		{
			// Assigned after the base constructor has run on parent, so this kind replaces any
			// Type set there.
			Type = ActivityModelType.CommentOnCriticSeason;
		}

		[DataMember] public EvaluatedItem Critic { get; set; }
		[DataMember] public LocalComment Comment { get; set; }
		[DataMember] public Series Series { get; set; }
		[DataMember] public Season Season { get; set; }
		[DataMember] public UserConversations Commentator { get; set; }
		[DataMember] public UserConversations CriticUser { get; set; }
		[DataMember] public List<Photo> Photos { get; set; }
	}
}
