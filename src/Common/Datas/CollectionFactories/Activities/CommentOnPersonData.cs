/*
 * Activity for a comment on a person, holding the person id, the comment's Guid and the commenting
 * user's id.
 */
using System;
using System.Runtime.Serialization;
using Common.Core.Activities.Models;

namespace Common.Datas.CollectionFactories.Activities
{
	[DataContract]
	public class CommentOnPersonData : ActivityData, IExtrablePerson, IExtrableComment
	{
        public CommentOnPersonData(ActivityData parent) : base(parent)
		{
			Type = ActivityModelType.CommentOnPerson;
		}

		[DataMember]
		public string PersonId { get; set; }

		[DataMember]
		public Guid CommentId { get; set; }

		[DataMember]
		public string CommentatorId { get; set; }
	}
}
