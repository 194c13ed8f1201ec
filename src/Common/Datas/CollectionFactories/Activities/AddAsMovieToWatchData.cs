/*
 * Activity for a user adding a movie to a to-watch list; it carries only the movie id beyond the
 * copied base values.
 */
using System.Runtime.Serialization;
using Common.Core.Activities.Models;

namespace Common.Datas.CollectionFactories.Activities
{
	[DataContract]
	public class AddAsMovieToWatchData : ActivityData, IExtrableMovie
	{
        public AddAsMovieToWatchData(ActivityData parent) : base(parent)
		{
			Type = ActivityModelType.AddAsMovieToWatch;
		}

		[DataMember]
		public string MovieId { get; set; }
	}
}
