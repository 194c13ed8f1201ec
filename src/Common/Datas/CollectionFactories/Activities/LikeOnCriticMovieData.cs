/*
 * Activity for a like on a movie critic, holding the movie id, the critic's Guid, the liking user
 * in Liker, and UserCritic.
 */
using System;
using System.Runtime.Serialization;
using Common.Core.Activities.Models;

namespace Common.Datas.CollectionFactories.Activities
{
	[DataContract]
	public class LikeOnCriticMovieData : ActivityData, IExtrableMovie, ILikeActivityCritic
	{
        public LikeOnCriticMovieData(ActivityData parent) : base(parent)
        {
			Type = ActivityModelType.LikeOnCriticMovie;
		}
		[DataMember]
		public string MovieId { get; set; }

		[DataMember]
		public Guid CriticId
		{
			get;
			set;
		}

		[DataMember]
		public string Liker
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
