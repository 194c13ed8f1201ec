/*
 * Defines the shared activity record: the acting user, when the activity happened, and its
 * ActivityModelType. It also registers every concrete activity subclass with both the
 * data-contract serializer and the MongoDB BSON serializer. Each subclass is built from an
 * existing ActivityData through the copying constructor, then overwrites Type in its own
 * constructor body.
 */
using System;
using System.Reflection;
using System.Runtime.Serialization;
using Common.Core.Activities.Models;
using Common.SharedObject;
using MongoDB.Bson.Serialization.Attributes;

namespace Common.Datas.CollectionFactories.Activities
{
	// The two attribute lists name the same subclasses. KnownType lets DataContractSerializer
	// handle a subclass behind an ActivityData reference, and BsonKnownTypes lets the MongoDB
	// driver read stored documents back as the right subclass. A new subclass needs an entry in
	// both lists to round-trip that way.
	[Serializable]
	[DataContract]
	[KnownType(typeof(CommentOnMovieData))]
	[KnownType(typeof(CommentOnPersonData))]
	[KnownType(typeof(CommentOnMovieRoleNoteData))]
	[KnownType(typeof(CommentOnCategoryNoteData))]
	[KnownType(typeof(ReactionOnCommentCategoryData))]
	[KnownType(typeof(ReactionOnCommentMovieData))]
	[KnownType(typeof(ReactionOnCommentRoleNoteData))]
	[KnownType(typeof(LikeOnCategoryNoteData))]
	[KnownType(typeof(LikeOnMovieData))]
	[KnownType(typeof(LikeOnPersonData))]
	[KnownType(typeof(LikeOnMovieRoleNoteData))]
	[KnownType(typeof(NoteOnMovieRoleData))]
	[KnownType(typeof(NoteOnMovieCategoryData))]
	[KnownType(typeof(AddAsFavoriteMovieData))]
	[KnownType(typeof(AddAsMovieToWatchData))]
	[KnownType(typeof(AddAsMovieAreadyWatchedData))]
	[KnownType(typeof(LikeOnNewsData))]
	[KnownType(typeof(CommentOnNewsData))]
	[KnownType(typeof(CriticOnMovieData))]
	[KnownType(typeof(CriticOnSeriesData))]
	[KnownType(typeof(CriticOnSeasonData))]
	[KnownType(typeof(CriticOnEpisodeData))]
	[KnownType(typeof(LikeOnCriticMovieData))]
	[KnownType(typeof(LikeOnCriticSeriesData))]
	[KnownType(typeof(LikeOnCriticSeasonData))]
	[KnownType(typeof(LikeOnCriticEpisodeData))]
	[KnownType(typeof(CommentOnCriticMovieData))]
	[KnownType(typeof(CommentOnCriticSeriesData))]
	[KnownType(typeof(CommentOnCriticSeasonData))]
	[KnownType(typeof(CommentOnCriticEpisodeData))]
	[KnownType(typeof(CommentOnSeriesData))]
	[KnownType(typeof(CommentOnSeasonData))]
	[KnownType(typeof(CommentOnEpisodeData))]
	[KnownType(typeof(LikeOnSeriesData))]
	[KnownType(typeof(LikeOnSeasonData))]
	[KnownType(typeof(LikeOnEpisodeData))]
	[KnownType(typeof(LikeOnEpisodeRoleNoteData))]
	[KnownType(typeof(NoteOnEpisodeRoleData))]
	[KnownType(typeof(NoteOnEpisodeCategoryData))]
	[KnownType(typeof(CommentOnEpisodeRoleNoteData))]
	[KnownType(typeof(CommentOnEpisodeCategoryNoteData))]
	[KnownType(typeof(LikeOnEpisodeCategoryNoteData))]
	[KnownType(typeof(UserRankingData))]
	[KnownType(typeof(CommentOnUserRankingData))]
	[KnownType(typeof(LikeOnUserRankingData))]
	[KnownType(typeof(UserPostData))]
	[KnownType(typeof(CommentOnUserPostData))]
	[KnownType(typeof(LikeOnUserPostData))]
	[BsonKnownTypes(
		typeof(CommentOnMovieData),
		typeof(CommentOnPersonData),
		typeof(CommentOnMovieRoleNoteData),
		typeof(CommentOnCategoryNoteData),
		typeof(ReactionOnCommentCategoryData),
		typeof(ReactionOnCommentMovieData),
		typeof(ReactionOnCommentRoleNoteData),
		typeof(LikeOnCategoryNoteData),
		typeof(LikeOnMovieData),
		typeof(LikeOnPersonData),
		typeof(LikeOnMovieRoleNoteData),
		typeof(NoteOnMovieRoleData),
		typeof(NoteOnMovieCategoryData),
		typeof(AddAsFavoriteMovieData),
		typeof(AddAsMovieToWatchData),
		typeof(AddAsMovieAreadyWatchedData),
		typeof(LikeOnNewsData),
		typeof(CommentOnNewsData),
		typeof(CriticOnMovieData),
		typeof(CriticOnSeriesData),
		typeof(CriticOnSeasonData),
		typeof(CriticOnEpisodeData),
		typeof(LikeOnCriticMovieData),
		typeof(LikeOnCriticSeriesData),
		typeof(LikeOnCriticSeasonData),
		typeof(LikeOnCriticEpisodeData),
		typeof(CommentOnCriticMovieData),
		typeof(CommentOnCriticSeriesData),
		typeof(CommentOnCriticSeasonData),
		typeof(CommentOnCriticEpisodeData),
		typeof(CommentOnSeriesData),
		typeof(CommentOnSeasonData),
		typeof(CommentOnEpisodeData),
		typeof(LikeOnSeriesData),
		typeof(LikeOnSeasonData),
		typeof(LikeOnEpisodeData),
		typeof(LikeOnEpisodeRoleNoteData),
		typeof(NoteOnEpisodeRoleData),
		typeof(NoteOnEpisodeCategoryData),
		typeof(CommentOnEpisodeRoleNoteData),
		typeof(CommentOnEpisodeCategoryNoteData),
		typeof(LikeOnEpisodeCategoryNoteData),
		typeof(UserRankingData),
		typeof(CommentOnUserRankingData),
		typeof(LikeOnUserRankingData),
		typeof(UserPostData),
		typeof(CommentOnUserPostData),
		typeof(LikeOnUserPostData))]
	public class ActivityData : Data, IExtrableElement
	{
		public ActivityData()
		{
		}

		// Copies state by matching public property names. Each public property of parent's runtime
		// type is read and written to the same-named property of this instance's runtime type, and
		// names the target lacks are skipped by the null-conditional call. Values are assigned
		// as-is, so reference-type values end up shared with parent, and a null parent throws at
		// GetType.
		public ActivityData(ActivityData parent)
		{
			// Because this loop runs in the base constructor, the subclass constructor body runs
			// after it, so the Type each subclass sets is not overwritten by parent's Type.
			foreach (var pinfo in parent.GetType().GetProperties())
			{
				// GetType() yields the runtime subclass, so copying a CommentOnMovieData into a
				// new CommentOnMovieData also carries over MovieId and CommentId. A matching
				// property without a setter would make SetValue throw.
				GetType().GetProperty(pinfo.Name)?.SetValue(this, pinfo.GetValue(parent, null), null);
			}
		}

		[DataMember]
		public string UserId { get; set; }

		// The factory fills this with DateTime.Now, which is local time, not UTC.
		[DataMember]
		public DateTime Date { get; set; }

		// Tells the activity kinds apart; a plain ActivityData from the factory keeps the enum's
		// default value.
		[DataMember]
		public ActivityModelType Type { get; set; }
	}
}
