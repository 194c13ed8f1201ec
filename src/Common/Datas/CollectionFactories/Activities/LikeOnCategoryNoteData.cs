/*
 * Activity for a like on a category note about a movie. It holds the like's Guid and the liking
 * user, the movie id, and the note's Guid with its author's id.
 */
using System;
using System.Runtime.Serialization;
using Common.Core.Activities.Models;

namespace Common.Datas.CollectionFactories.Activities
{
	[DataContract]
	public class LikeOnCategoryNoteData : ActivityData, IExtrableMovie, ILikeCategoryNotable
	{
		public LikeOnCategoryNoteData(ActivityData parent) : base(parent)
		{
			Type = ActivityModelType.LikeOnCategoryNote;
		}
		#region Implementation of ILikeCategoryNotable

		[DataMember]
		public Guid LikeId { get; set; }

		[DataMember]
		public string LikerId { get; set; }

		[DataMember]
		public string MovieId { get; set; }

		[DataMember]
		public Guid CategoryNoteId { get; set; }

		[DataMember]
		public string CategoryNoterId { get; set; }

		#endregion
	}
}
