/*
 * Activity for a user marking a movie as favorite; it copies the parent's shared values and then
 * sets its own Type.
 */
using System.Runtime.Serialization;
using Common.Core.Activities.Models;

namespace Common.Datas.CollectionFactories.Activities
{
	[DataContract]
	public class AddAsFavoriteMovieData : ActivityData, IExtrableMovie
	{
		public AddAsFavoriteMovieData(ActivityData parent) : base(parent)
		{
			Type = ActivityModelType.AddAsFavoriteMovie;
		}

		[DataMember]
		public string MovieId { get; set; }
	}
}
