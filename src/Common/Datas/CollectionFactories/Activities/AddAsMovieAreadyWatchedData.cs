/*
 * Activity for a user marking a movie as already watched; it carries only the movie id beyond the
 * copied base values.
 */
using System.Runtime.Serialization;
using Common.Core.Activities.Models;

namespace Common.Datas.CollectionFactories.Activities
{
	[DataContract]
	public class AddAsMovieAreadyWatchedData : ActivityData, IExtrableMovie
	{
        public AddAsMovieAreadyWatchedData(ActivityData parent) : base(parent)
		{
			Type = ActivityModelType.AddAsMovieAreadyWatched;
		}

		[DataMember]
		public string MovieId { get; set; }
	}
}
