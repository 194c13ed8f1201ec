/*
 * Activity for a like on a person, holding the person id and the liking user's id.
 */
using System.Runtime.Serialization;
using Common.Core.Activities.Models;

namespace Common.Datas.CollectionFactories.Activities
{
	[DataContract]
	public class LikeOnPersonData : ActivityData, IExtrablePerson
	{
        public LikeOnPersonData(ActivityData parent) : base(parent)
		{
			Type = ActivityModelType.LikeOnPerson;
		}
		[DataMember]
		public string PersonId { get; set; }

		[DataMember]
		public string LikerId { get; set; }
	}
}
