/*
 * Activity for a like on a role note about a movie. It holds the like and role-note Guids, the
 * liker's and noter's string ids, the movie id, and the PersonId and Character of the noted role.
 */
using System;
using System.Runtime.Serialization;
using Common.Core.Activities.Models;

namespace Common.Datas.CollectionFactories.Activities
{
	[DataContract]
    public class LikeOnMovieRoleNoteData : ActivityData, IExtrableMovie
    {
        public LikeOnMovieRoleNoteData(ActivityData parent) : base(parent)
        {
			Type = ActivityModelType.LikeOnMovieRole;
		}

		[DataMember]
		public Guid LikeId { get; set; }

		[DataMember]
		public string LikerId { get; set; }

		[DataMember]
		public string MovieId { get; set; }

		[DataMember]
		public Guid RoleNoteId { get; set; }

		[DataMember]
		public string RoleNoterId { get; set; }

		[DataMember]
		public string PersonId { get; set; }

		[DataMember]
		public string Character { get; set; }
	}
}
