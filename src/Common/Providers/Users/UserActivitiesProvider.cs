/*
 * Answers read-only questions about stored activities, building each query on
 * MongoContext.Instance.Activities.GetCollectionQuery() and returning a page, a single record, a
 * list or a yes/no answer. Activities of many kinds share one collection, so most queries first
 * narrow by runtime type with an is test, then cast inside the same lambda to reach kind-specific
 * fields such as CommentId, CriticId or LikerId. The class keeps no state: each call starts a
 * fresh query, so results reflect the collection at that moment and methods can be called in any
 * order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Common.Datas;
using Common.Datas.CollectionFactories.Activities;

namespace Common.Providers.Users
{
	/// <summary>
	/// Implements IUserActivitiesProvider without fields, so an instance carries nothing between
	/// calls and all data comes through the shared MongoContext.Instance.
	/// </summary>
	public class UserActivitiesProvider : IUserActivitiesProvider
	{
		/// <summary>
		/// Sorts by Date, newest first, before paging, so start counts records to skip and offset
		/// acts as the page size despite its name. For example, start 20 and offset 10 yields the
		/// 21st to 30th newest activities.
		/// </summary>
		public IList<ActivityData> GetAllActivities(int start, int offset)
		{
			return MongoContext.Instance.Activities.GetCollectionQuery().OrderByDescending(a => a.Date).Skip(start).Take(offset).ToList();
		}

		/// <summary>
		/// Looks up one activity by Id with SingleOrDefault, which returns null when nothing
		/// matches and throws if more than one record carries that Id, unlike the FirstOrDefault
		/// lookups further down.
		/// </summary>
		public ActivityData GetActivityData(string id)
		{
			return MongoContext.Instance.Activities.GetCollectionQuery().SingleOrDefault(a => a.Id == id);
		}

		/// <summary>
		/// The ExistBy...CommentId checks follow one pattern: the is test keeps only activities of
		/// the named kind, the cast in the same condition exposes CommentId, and Any returns true
		/// as soon as one such activity points at the given comment.
		/// </summary>
		public bool ExistByNewsCommentId(Guid commentId)
		{
			return MongoContext.Instance.Activities.GetCollectionQuery().Any(a => a is CommentOnNewsData && ((CommentOnNewsData)a).CommentId == commentId);
		}

		public bool ExistByPersonCommentId(Guid commentId)
		{
			return MongoContext.Instance.Activities.GetCollectionQuery().Any(a => a is CommentOnPersonData && ((CommentOnPersonData)a).CommentId == commentId);
		}

		public bool ExistByMovieCommentId(Guid commentId)
		{
			return MongoContext.Instance.Activities.GetCollectionQuery().Any(a => a is CommentOnMovieData && ((CommentOnMovieData)a).CommentId == commentId);
		}

		/// <summary>
		/// The parameter is named commentId but is compared to ReactionId of
		/// ReactionOnCommentMovieData, so callers must pass the reaction's Guid here.
		/// </summary>
		public bool ExistByMovieRectionId(Guid commentId)
		{
			return MongoContext.Instance.Activities.GetCollectionQuery().Any(a => a is ReactionOnCommentMovieData && ((ReactionOnCommentMovieData)a).ReactionId == commentId);
		}

		public bool ExistBySeriesCommentId(Guid commentId)
		{
			return MongoContext.Instance.Activities.GetCollectionQuery().Any(a => a is CommentOnSeriesData && ((CommentOnSeriesData)a).CommentId == commentId);
		}

		public bool ExistBySeasonCommentId(Guid commentId)
		{
			return MongoContext.Instance.Activities.GetCollectionQuery().Any(a => a is CommentOnSeasonData && ((CommentOnSeasonData)a).CommentId == commentId);
		}

		public bool ExistByEpisodeCommentId(Guid commentId)
		{
			return MongoContext.Instance.Activities.GetCollectionQuery().Any(a => a is CommentOnEpisodeData && ((CommentOnEpisodeData)a).CommentId == commentId);
		}

		/// <summary>
		/// Matches CommentOnCategoryNoteData, a type name without Movie, while the episode
		/// counterpart below matches CommentOnEpisodeCategoryNoteData; the type test keeps the two
		/// checks from seeing each other's records.
		/// </summary>
		public bool ExistByCategoryNoteMovieCommentId(Guid commentId)
		{
			return MongoContext.Instance.Activities.GetCollectionQuery().Any(a => a is CommentOnCategoryNoteData && ((CommentOnCategoryNoteData)a).CommentId == commentId);
		}

		public bool ExistByRoleNoteMovieCommentId(Guid commentId)
		{
			return MongoContext.Instance.Activities.GetCollectionQuery().Any(a => a is CommentOnMovieRoleNoteData && ((CommentOnMovieRoleNoteData)a).CommentId == commentId);
		}

		public bool ExistByCategoryNoteEpisodeCommentId(Guid commentId)
		{
			return MongoContext.Instance.Activities.GetCollectionQuery().Any(a => a is CommentOnEpisodeCategoryNoteData && ((CommentOnEpisodeCategoryNoteData)a).CommentId == commentId);
		}

		public bool ExistByRoleNoteEpisodeCommentId(Guid commentId)
		{
			return MongoContext.Instance.Activities.GetCollectionQuery().Any(a => a is CommentOnEpisodeRoleNoteData && ((CommentOnEpisodeRoleNoteData)a).CommentId == commentId);
		}

		/// <summary>
		/// The critic-comment checks from here down test CommentId on a separate type each for
		/// movie, series, season and episode critics, so a comment id recorded under one kind does
		/// not satisfy another.
		/// </summary>
		public bool ExistByCriticMovieCommentId(Guid commentId)
		{
			return MongoContext.Instance.Activities.GetCollectionQuery().Any(a => a is CommentOnCriticMovieData && ((CommentOnCriticMovieData)a).CommentId == commentId);
		}

		public bool ExistByCriticSeriesCommentId(Guid commentId)
		{
			return MongoContext.Instance.Activities.GetCollectionQuery().Any(a => a is CommentOnCriticSeriesData && ((CommentOnCriticSeriesData)a).CommentId == commentId);
		}

		public bool ExistByCriticSeasonCommentId(Guid commentId)
		{
			return MongoContext.Instance.Activities.GetCollectionQuery().Any(a => a is CommentOnCriticSeasonData && ((CommentOnCriticSeasonData)a).CommentId == commentId);
		}

		public bool ExistByCriticEpisodeCommentId(Guid commentId)
		{
			return MongoContext.Instance.Activities.GetCollectionQuery().Any(a => a is CommentOnCriticEpisodeData && ((CommentOnCriticEpisodeData)a).CommentId == commentId);
		}

		/// <summary>
		/// Both conditions must hold on the same record: a like by this liker on other news, or by
		/// another liker on this news, gives false.
		/// </summary>
		public bool ExistByNewsLikerId(string newsId, string likerId)
		{
			return MongoContext.Instance.Activities.GetCollectionQuery().Any(a => a is LikeOnNewsData && ((LikeOnNewsData)a).NewsId == newsId && ((LikeOnNewsData)a).LikerId == likerId);
		}

		public bool ExistByPersonLikerId(string personId, string likerId)
		{
			return MongoContext.Instance.Activities.GetCollectionQuery().Any(a => a is LikeOnPersonData && ((LikeOnPersonData)a).PersonId == personId && ((LikeOnPersonData)a).LikerId == likerId);
		}

		public bool ExistByMovieLikerId(string movieId, string likerId)
		{
			return MongoContext.Instance.Activities.GetCollectionQuery().Any(a => a is LikeOnMovieData && ((LikeOnMovieData)a).MovieId == movieId && ((LikeOnMovieData)a).LikerId == likerId);
		}

		public bool ExistBySeriesLikerId(string seriesId, string likerId)
		{
			return MongoContext.Instance.Activities.GetCollectionQuery().Any(a => a is LikeOnSeriesData && ((LikeOnSeriesData)a).SeriesId == seriesId && ((LikeOnSeriesData)a).LikerId == likerId);
		}

		/// <summary>
		/// A season is matched on series id and season id together, so the same season id under a
		/// different series gives false; the episode check below adds the episode id as a third
		/// key.
		/// </summary>
		public bool ExistBySeasonLikerId(string seriesId, string seasonId, string likerId)
		{
			return MongoContext.Instance.Activities.GetCollectionQuery().Any(a => a is LikeOnSeasonData && ((LikeOnSeasonData)a).SeriesId == seriesId && ((LikeOnSeasonData)a).SeasonId == seasonId && ((LikeOnSeasonData)a).LikerId == likerId);
		}

		public bool ExistByEpisodeLikerId(string seriesId, string seasonId, string episodeId, string likerId)
		{
			return MongoContext.Instance.Activities.GetCollectionQuery().Any(a => a is LikeOnEpisodeData && ((LikeOnEpisodeData)a).SeriesId == seriesId && ((LikeOnEpisodeData)a).SeasonId == seasonId && ((LikeOnEpisodeData)a).EpisodeId == episodeId && ((LikeOnEpisodeData)a).LikerId == likerId);
		}

		/// <summary>
		/// Takes the liker first and the Guid second, and compares the Guid to RoleNote, a field
		/// not named like the parameter.
		/// </summary>
		public bool ExistByLikeOnEpisodeRoleNoteId(string liker, Guid noteId)
		{
			return MongoContext.Instance.Activities.GetCollectionQuery().Any(a => a is LikeOnEpisodeRoleNoteData && ((LikeOnEpisodeRoleNoteData)a).RoleNote == noteId && ((LikeOnEpisodeRoleNoteData)a).LikerId == liker);
		}

		/// <summary>
		/// Asks only whether a critic on a movie was recorded as an activity, with no liker
		/// involved; the like check that follows needs the liker as well.
		/// </summary>
		public bool ExistByMovieCriticId(Guid noteId)
		{
			return MongoContext.Instance.Activities.GetCollectionQuery().Any(a => a is CriticOnMovieData && ((CriticOnMovieData)a).CriticId == noteId);
		}

		/// <summary>
		/// Critic like types expose the user as Liker rather than LikerId, so these four like
		/// checks read a different property from the other like checks in this class.
		/// </summary>
		public bool ExistByLikeOnMovieCriticId(string liker, Guid noteId)
		{
			return MongoContext.Instance.Activities.GetCollectionQuery().Any(a => a is LikeOnCriticMovieData && ((LikeOnCriticMovieData)a).CriticId == noteId && ((LikeOnCriticMovieData)a).Liker == liker);
		}

		public bool ExistBySeriesCriticId(Guid noteId)
		{
			return MongoContext.Instance.Activities.GetCollectionQuery().Any(a => a is CriticOnSeriesData && ((CriticOnSeriesData)a).CriticId == noteId);
		}

		public bool ExistByLikeOnSeriesCriticId(string liker, Guid noteId)
		{
			return MongoContext.Instance.Activities.GetCollectionQuery().Any(a => a is LikeOnCriticSeriesData && ((LikeOnCriticSeriesData)a).CriticId == noteId && ((LikeOnCriticSeriesData)a).Liker == liker);
		}

		public bool ExistBySeasonCriticId(Guid noteId)
		{
			return MongoContext.Instance.Activities.GetCollectionQuery().Any(a => a is CriticOnSeasonData && ((CriticOnSeasonData)a).CriticId == noteId);
		}

		public bool ExistByLikeOnSeasonCriticId(string liker, Guid noteId)
		{
			return MongoContext.Instance.Activities.GetCollectionQuery().Any(a => a is LikeOnCriticSeasonData && ((LikeOnCriticSeasonData)a).CriticId == noteId && ((LikeOnCriticSeasonData)a).Liker == liker);
		}

		public bool ExistByEpisodeCriticId(Guid noteId)
		{
			return MongoContext.Instance.Activities.GetCollectionQuery().Any(a => a is CriticOnEpisodeData && ((CriticOnEpisodeData)a).CriticId == noteId);
		}

		public bool ExistByLikeOnEpisodeCriticId(string liker, Guid noteId)
		{
			return MongoContext.Instance.Activities.GetCollectionQuery().Any(a => a is LikeOnCriticEpisodeData && ((LikeOnCriticEpisodeData)a).CriticId == noteId && ((LikeOnCriticEpisodeData)a).Liker == liker);
		}

		/// <summary>
		/// These GetActivity...ByCommentId lookups use FirstOrDefault, so duplicates do not throw;
		/// no ordering is applied, so which duplicate comes back is not fixed, and null means no
		/// activity of that kind references the comment.
		/// </summary>
		public ActivityData GetActivityNewsByCommentId(Guid commentId)
		{
			return MongoContext.Instance.Activities.GetCollectionQuery().FirstOrDefault(a => a is CommentOnNewsData && ((CommentOnNewsData)a).CommentId == commentId);
		}

		public ActivityData GetActivityPersonByCommentId(Guid commentId)
		{
			return MongoContext.Instance.Activities.GetCollectionQuery().FirstOrDefault(a => a is CommentOnPersonData && ((CommentOnPersonData)a).CommentId == commentId);
		}

		public ActivityData GetActivityMovieByCommentId(Guid commentId)
		{
			return MongoContext.Instance.Activities.GetCollectionQuery().FirstOrDefault(a => a is CommentOnMovieData && ((CommentOnMovieData)a).CommentId == commentId);
		}

		public ActivityData GetActivitySeriesByCommentId(Guid commentId)
		{
			return MongoContext.Instance.Activities.GetCollectionQuery().FirstOrDefault(a => a is CommentOnSeriesData && ((CommentOnSeriesData)a).CommentId == commentId);
		}

		public ActivityData GetActivitySeasonByCommentId(Guid commentId)
		{
			return MongoContext.Instance.Activities.GetCollectionQuery().FirstOrDefault(a => a is CommentOnSeasonData && ((CommentOnSeasonData)a).CommentId == commentId);
		}

		public ActivityData GetActivityEpisodeByCommentId(Guid commentId)
		{
			return MongoContext.Instance.Activities.GetCollectionQuery().FirstOrDefault(a => a is CommentOnEpisodeData && ((CommentOnEpisodeData)a).CommentId == commentId);
		}

		/// <summary>
		/// Returns every matching like instead of a bool, so callers get an empty list when the
		/// user has not liked the item, and more than one entry if the same like was recorded
		/// repeatedly.
		/// </summary>
		public List<ActivityData> GetLikeOnNewsActivities(string liker, string newsId)
		{
			return MongoContext.Instance.Activities.GetCollectionQuery().Where(a => a is LikeOnNewsData && ((LikeOnNewsData)a).LikerId == liker && ((LikeOnNewsData)a).NewsId == newsId).ToList();
		}

		public List<ActivityData> GetLikeOnPersonActivities(string liker, string personId)
		{
			return MongoContext.Instance.Activities.GetCollectionQuery().Where(a => a is LikeOnPersonData && ((LikeOnPersonData)a).LikerId == liker && ((LikeOnPersonData)a).PersonId == personId).ToList();
		}

		public List<ActivityData> GetLikeOnMovieActivities(string liker, string movieId)
		{
			return MongoContext.Instance.Activities.GetCollectionQuery().Where(a => a is LikeOnMovieData && ((LikeOnMovieData)a).LikerId == liker && ((LikeOnMovieData)a).MovieId == movieId).ToList();
		}

		/// <summary>
		/// Category-note activities are matched on CategoryNoteId, while role-note activities below
		/// are matched on RoleNote, each on its own movie or episode type.
		/// </summary>
		public bool ExistByMovieCategoryNoteId(Guid noteId)
		{
			return MongoContext.Instance.Activities.GetCollectionQuery().Any(a => a is NoteOnMovieCategoryData && ((NoteOnMovieCategoryData)a).CategoryNoteId == noteId);
		}

		public bool ExistByLikeOnMovieCategoryNoteId(string liker, Guid noteId)
		{
			return MongoContext.Instance.Activities.GetCollectionQuery().Any(a => a is LikeOnCategoryNoteData && ((LikeOnCategoryNoteData)a).CategoryNoteId == noteId && ((LikeOnCategoryNoteData)a).LikerId == liker);
		}

		public bool ExistByMovieRoleNoteId(Guid noteId)
		{
			return MongoContext.Instance.Activities.GetCollectionQuery().Any(a => a is NoteOnMovieRoleData && ((NoteOnMovieRoleData)a).RoleNote == noteId);
		}

		public bool ExistByLikeOnMovieRoleNoteId(string liker, Guid noteId)
		{
			return MongoContext.Instance.Activities.GetCollectionQuery().Any(a => a is LikeOnMovieRoleNoteData && ((LikeOnMovieRoleNoteData)a).RoleNote == noteId && ((LikeOnMovieRoleNoteData)a).LikerId == liker);
		}

		public bool ExistByEpisodeCategoryNoteId(Guid noteId)
		{
			return MongoContext.Instance.Activities.GetCollectionQuery().Any(a => a is NoteOnEpisodeCategoryData && ((NoteOnEpisodeCategoryData)a).CategoryNoteId == noteId);
		}

		public bool ExistByLikeOnEpisodeCategoryNoteId(string liker, Guid noteId)
		{
			return MongoContext.Instance.Activities.GetCollectionQuery().Any(a => a is LikeOnEpisodeCategoryNoteData && ((LikeOnEpisodeCategoryNoteData)a).CategoryNoteId == noteId && ((LikeOnEpisodeCategoryNoteData)a).LikerId == liker);
		}

		/// <summary>
		/// Unlike ExistByLikeOnEpisodeRoleNoteId, this check takes no liker and only asks whether
		/// an activity of type NoteOnEpisodeRoleData references the note.
		/// </summary>
		public bool ExistByEpisodeRoleNoteId(Guid noteId)
		{
			return MongoContext.Instance.Activities.GetCollectionQuery().Any(a => a is NoteOnEpisodeRoleData && ((NoteOnEpisodeRoleData)a).RoleNote == noteId);
		}
	}
}
