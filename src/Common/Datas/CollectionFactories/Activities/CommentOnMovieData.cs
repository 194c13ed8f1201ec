/*
 * Activity for a comment on a movie, holding the comment's Guid, the movie id and the commenting
 * user's id.
 */
using System;
using System.Runtime.Serialization;
using Common.Core.Activities.Models;

namespace Common.Datas.CollectionFactories.Activities
{
	[DataContract]
	public class CommentOnMovieData : ActivityData, IExtrableMovie, IExtrableComment
	{
        public CommentOnMovieData(ActivityData parent) : base(parent)
		{
			Type = ActivityModelType.CommentOnMovie;
		}

		[DataMember]
		public Guid CommentId { get; set; }

		[DataMember]
		public string MovieId { get; set; }

		[DataMember]
		public string CommentatorId { get; set; }
	}
}
