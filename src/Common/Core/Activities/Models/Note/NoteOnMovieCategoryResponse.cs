/*
 * Typed activity entry for a category note given on a movie, carrying the movie, the note, a list
 * of related notes, the noting user and photos.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Common.SharedObject;
using Common.SharedObject.Cinemas;
using Common.SharedObject.Conversations;

namespace Common.Core.Activities.Models
{
	[DataContract]
	public class NoteOnMovieCategoryResponse : ActivityResponse
	{
		/// <summary>
		/// Takes the generic response as its parent; the movie, notes, user and photos are left
		/// null for the caller to fill.
		/// </summary>
		public NoteOnMovieCategoryResponse(ActivityResponse parent)
			: base(parent)
		{
			Type = ActivityModelType.NoteOnMovieCategory;
		}

		[DataMember] public MovieWithUserGlobalNote Movie { get; set; }
		[DataMember] public SharedObject.EvaluatedItem CategoryNote { get; set; }
		[DataMember] public List<SharedObject.EvaluatedItem> Notes { get; set; }
		[DataMember] public UserConversations CategoryNoter { get; set; }
		[DataMember] public List<Photo> Photos { get; set; }
	}
}
