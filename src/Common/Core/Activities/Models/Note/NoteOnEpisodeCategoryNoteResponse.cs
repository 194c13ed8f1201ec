/*
 * Typed activity entry for a category note given on an episode, carrying the series, season and
 * episode, the note itself, a list of related notes, the noting user and photos.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Common.SharedObject;
using Common.SharedObject.Conversations;
using Common.SharedObject.ESeries;
using MongoDB.Bson;

namespace Common.Core.Activities.Models
{
	[DataContract]
	public class NoteOnEpisodeCategoryNoteResponse : ActivityResponse
	{
		public NoteOnEpisodeCategoryNoteResponse(ActivityResponse parent)
			: base(parent)
		{
			// This runs after the base constructor has run on parent, so this kind replaces any
			// Type the base assigned.
			Type = ActivityModelType.NoteOnEpisodeCategory;
		}

		[DataMember] public Series Series { get; set; }
		[DataMember] public Season Season { get; set; }
		[DataMember] public EpisodeWithUserGlobalNote Episode { get; set; }
		[DataMember] public EvaluatedItem CategoryNote { get; set; }
		[DataMember] public List<EvaluatedItem> Notes { get; set; }
		[DataMember] public UserConversations CategoryNoter { get; set; }
		[DataMember] public List<Photo> Photos { get; set; }
	}
}
