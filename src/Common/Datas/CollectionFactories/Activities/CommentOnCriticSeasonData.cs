/*
 * Activity for a comment on a critic of a season, which is located by series and season ids. It
 * uses the same comment and critic fields as the movie and episode variants, with Type set after
 * the base copy.
 */
using System;
using System.Runtime.Serialization;
using Common.Core.Activities.Models;

namespace Common.Datas.CollectionFactories.Activities
{
	[DataContract]
	public class CommentOnCriticSeasonData : ActivityData, IExtrableSeries, IActivityCritic, IExtrableComment
	{
        public CommentOnCriticSeasonData(ActivityData parent)
			: base(parent)
		{
			Type = ActivityModelType.CommentOnCriticSeason;
		}
		[DataMember]
		public Guid CommentId { get; set; }

		[DataMember]
		public string SeriesId { get; set; }

		[DataMember]
		public string SeasonId { get; set; }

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
