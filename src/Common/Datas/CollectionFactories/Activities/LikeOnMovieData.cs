/*
 * Activity for a like on a movie, holding the movie id and the liking user's id.
 */
using System.Runtime.Serialization;
using Common.Core.Activities.Models;

namespace Common.Datas.CollectionFactories.Activities
{
	[DataContract]
	public class LikeOnMovieData : ActivityData, IExtrableMovie
	{
        public LikeOnMovieData(ActivityData parent) : base(parent)
        {
			Type = ActivityModelType.LikeOnMovie;
		}
		[DataMember]
		public string MovieId { get; set; }

		[DataMember]
		public string LikerId { get; set; }
	}
}
