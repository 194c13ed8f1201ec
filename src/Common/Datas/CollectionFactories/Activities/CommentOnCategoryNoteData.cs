/*
 * Activity for a comment on a category note about a movie. It identifies the comment and its
 * author, the movie, and the note with its author. Comment and note keys are Guids, while user and
 * movie keys are strings.
 */
using System;
using System.Runtime.Serialization;
using Common.Core.Activities.Models;

namespace Common.Datas.CollectionFactories.Activities
{
	[DataContract]
	public class CommentOnCategoryNoteData : ActivityData, IExtrableMovie, IExtrableComment
	{
        public CommentOnCategoryNoteData(ActivityData parent) : base(parent)
		{
			Type = ActivityModelType.CommentOnCategoryNote;
		}

		[DataMember]
		public Guid CommentId { get; set; }

		[DataMember]
		public string CommentatorId { get; set; }

		[DataMember]
		public string MovieId { get; set; }

		[DataMember]
		public Guid CategoryNoteId { get; set; }

		[DataMember]
		public string CategoryNoterId { get; set; }
	}
}
