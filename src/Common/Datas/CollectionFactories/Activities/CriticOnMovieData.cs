/*
 * Activity for a critic written on a movie, holding the critic's Guid, the movie id and
 * UserCritic.
 */
using System;
using System.Runtime.Serialization;
using Common.Core.Activities.Models;

namespace Common.Datas.CollectionFactories.Activities
{
	[DataContract]
	public class CriticOnMovieData : ActivityData, IExtrableMovie, IActivityCritic
	{
        public CriticOnMovieData(ActivityData parent) : base(parent)
		{
			Type = ActivityModelType.CriticOnMovie;
		}


		[DataMember]
		public Guid CriticId { get; set; }



		[DataMember]
		public string MovieId { get; set; }



		[DataMember]
		public string UserCritic { get; set; }
	}
}
