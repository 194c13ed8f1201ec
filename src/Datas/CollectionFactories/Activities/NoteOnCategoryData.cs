/*
 * Activity for a score given to a Category of a movie. It holds the category, an int Score with no
 * range checked here, and the note's Guid and author id.
 */
using System;
using System.Runtime.Serialization;
using Common.Core.Activities.Models;
using Common.ExtendedExtensions.Enums;

namespace Common.Datas.CollectionFactories.Activities
{
	[DataContract]
	public class NoteOnMovieCategoryData : ActivityData, INoteCategory, IExtrableMovie
	{
        public NoteOnMovieCategoryData(ActivityData parent) : base(parent)
		{
			Type = ActivityModelType.NoteOnMovieCategory;
		}

		[DataMember]
		public Category Category { get; set; }

		[DataMember]
		public int Score { get; set; }

		[DataMember]
		public Guid CategoryNoteId { get; set; }

		[DataMember]
		public string CategoryNoterId { get; set; }
	}
}
