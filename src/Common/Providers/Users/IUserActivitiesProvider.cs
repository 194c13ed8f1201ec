/*
 * Queries over stored ActivityData: GetAllActivities pages through them and GetActivityData
 * fetches one by id, while the Exist members return a bool for an activity tied to a given
 * comment, liker, note or critic. The GetActivity ByCommentId members return one ActivityData for
 * a comment Guid, and the GetLikeOn members return lists for a liker and an entity.
 */
using System;
using System.Collections.Generic;
using Common.Datas.CollectionFactories.Activities;

namespace Common.Providers.Users
{
    public interface IUserActivitiesProvider
    {
        IList<ActivityData>  GetAllActivities(int start, int offset);

        ActivityData GetActivityData(string id);

        /// <summary>
        /// Comment checks take only the comment Guid, so the method called decides the kind: news,
        /// person, movie, series, season, episode, category or role notes, or critics.
        /// </summary>
        bool ExistByNewsCommentId(Guid commentId);

        bool ExistByPersonCommentId(Guid commentId);

        bool ExistByMovieCommentId(Guid commentId);

        bool ExistByMovieRectionId(Guid commentId);

        bool ExistBySeriesCommentId(Guid commentId);

        bool ExistBySeasonCommentId(Guid commentId);

        bool ExistByEpisodeCommentId(Guid commentId);

        bool ExistByCategoryNoteMovieCommentId(Guid commentId);

        bool ExistByRoleNoteMovieCommentId(Guid commentId);

        bool ExistByCategoryNoteEpisodeCommentId(Guid commentId);

        bool ExistByRoleNoteEpisodeCommentId(Guid commentId);

        bool ExistByCriticMovieCommentId(Guid commentId);

        bool ExistByCriticSeriesCommentId(Guid commentId);

        bool ExistByCriticSeasonCommentId(Guid commentId);

        bool ExistByCriticEpisodeCommentId(Guid commentId);

        /// <summary>
        /// Liker checks take the entity id first and the liker last; seasons also need the series
        /// id, and episodes both series and season ids, as in ExistByEpisodeLikerId(seriesId,
        /// seasonId, episode, likerId).
        /// </summary>
        bool ExistByNewsLikerId(string newsId, string likerId);

        bool ExistByPersonLikerId(string personId, string likerId);

        bool ExistByMovieLikerId(string movieId, string likerId);

        bool ExistBySeriesLikerId(string seriesId, string likerId);

        bool ExistBySeasonLikerId(string seriesId, string seasonId, string likerId);

        bool ExistByEpisodeLikerId(string seriesId, string seasonId, string episode, string likerId);

        /// <summary>
        /// Note and critic checks come in pairs: one keyed by the Guid alone, the next adding a
        /// liker string before the Guid.
        /// </summary>
        bool ExistByMovieCategoryNoteId(Guid noteId);

        bool ExistByLikeOnMovieCategoryNoteId(string liker, Guid noteId);

        bool ExistByMovieRoleNoteId(Guid noteId);

        bool ExistByLikeOnMovieRoleNoteId(string liker, Guid noteId);

        bool ExistByEpisodeCategoryNoteId(Guid noteId);

        bool ExistByLikeOnEpisodeCategoryNoteId(string liker, Guid noteId);

        bool ExistByEpisodeRoleNoteId(Guid noteId);

        bool ExistByLikeOnEpisodeRoleNoteId(string liker, Guid noteId);

        bool ExistByMovieCriticId(Guid noteId);

        bool ExistByLikeOnMovieCriticId(string liker,Guid noteId);

        bool ExistBySeriesCriticId(Guid noteId);

        bool ExistByLikeOnSeriesCriticId(string liker, Guid noteId);

        bool ExistBySeasonCriticId(Guid noteId);

        bool ExistByLikeOnSeasonCriticId(string liker, Guid noteId);

        bool ExistByEpisodeCriticId(Guid noteId);

        bool ExistByLikeOnEpisodeCriticId(string liker, Guid noteId);

        ActivityData GetActivityNewsByCommentId(Guid commentId);

        ActivityData GetActivityPersonByCommentId(Guid commentId);

        ActivityData GetActivityMovieByCommentId(Guid commentId);

        ActivityData GetActivitySeriesByCommentId(Guid commentId);

        ActivityData GetActivitySeasonByCommentId(Guid commentId);

        ActivityData GetActivityEpisodeByCommentId(Guid commentId);

        /// <summary>
        /// Unlike the Exist checks, these return a list of ActivityData and take the liker before
        /// the entity id.
        /// </summary>
        List<ActivityData> GetLikeOnNewsActivities(string liker, string newsId);

        List<ActivityData> GetLikeOnPersonActivities(string liker, string personId);

        List<ActivityData> GetLikeOnMovieActivities(string liker, string movieId);
    }
}
