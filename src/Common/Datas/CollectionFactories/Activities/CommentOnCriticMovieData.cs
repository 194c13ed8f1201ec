/*
 * Activity for a comment on a movie critic. It holds the comment's Guid, the movie id, the
 * critic's Guid, the commenting user's id and UserCritic, and its Type is set after the parent's
 * values are copied.
 */
using System;
using System.Runtime.Serialization;
using Common.Core.Activities.Models;

namespace Common.Datas.CollectionFactories.Activities
{
	[DataContract]
	public class CommentOnCriticMovieData : ActivityData, IExtrableMovie, IActivityCritic, IExtrableComment
	{
        public CommentOnCriticMovieData(ActivityData parent) : base(parent)
		{
			Type = ActivityModelType.CommentOnCriticMovie;
		}
		[DataMember]
		public Guid CommentId { get; set; }

		[DataMember]
		public string MovieId { get; set; }

		[DataMember]
		public Guid CriticId
		{
			get;
			set;
		}

		[DataMember]
		public string CommentatorId
		{
			get;
			set;
		}

		[DataMember]
		public string UserCritic
		{
			get;
			set;
		}
    }
}
