/*
 * Activity for a comment on a role note about a movie. It holds the comment and role-note Guids,
 * the commenter's and noter's string ids, the movie id, and the PersonId and Character of the
 * noted role.
 */
using System;
using System.Runtime.Serialization;
using Common.Core.Activities.Models;

namespace Common.Datas.CollectionFactories.Activities
{
	[DataContract]
	public class CommentOnMovieRoleNoteData : ActivityData, IExtrableMovie, IExtrableComment
	{
		public CommentOnMovieRoleNoteData(ActivityData parent) : base(parent)
		{
			Type = ActivityModelType.CommentOnMovieRole;
		}

		[DataMember]
		public Guid CommentId { get; set; }

		[DataMember]
		public string CommentatorId { get; set; }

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
