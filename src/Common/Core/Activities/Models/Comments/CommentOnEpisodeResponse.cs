/*
 * Turns a generic activity response into a typed comment-on-episode entry: the constructor hands
 * the parent to the base and stamps the kind, leaving the comment, series, season, episode and
 * commentator for the caller to fill.
 */
using Common.SharedObject;
using Common.SharedObject.Conversations;
using Common.SharedObject.ESeries;
using System.Runtime.Serialization;
using Episode = Common.SharedObject.ESeries.Episode;

namespace Common.Core.Activities.Models
{
	[DataContract]
	public class CommentOnEpisodeResponse : ActivityResponse
	{
		public CommentOnEpisodeResponse(ActivityResponse parent) : base(parent)
		{
			Type = ActivityModelType.CommentOnEpisode;
		}

		[DataMember] public LocalComment Comment { get; set; }
		[DataMember] public Series Series { get; set; }
		[DataMember] public Season Season { get; set; }
		[DataMember] public Episode Episode { get; set; }
		[DataMember] public UserConversations Commentator { get; set; }
	}
}
