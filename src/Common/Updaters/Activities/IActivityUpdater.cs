/*
 * Maintains activity records. It offers one generic Add and a Remove by activity id, then targeted
 * removals for likes, notes, critics and comments across news, persons, movies, series, seasons
 * and episodes.
 */
using System;
using Common.Datas.CollectionFactories.Activities;

namespace Common.Updaters.Activities
{
    public interface IActivityUpdater
    {
         void Add(ActivityData activity);
        void Remove(string activityId);
        /// <summary>
        /// Like removals take the liker plus the liked entity's ids. Episode likes need the series,
        /// season and episode ids together.
        /// </summary>
        void RemoveLikeOnNews(string liker , string newsId);
        void RemoveLikeOnPerson(string liker , string personId);
        void RemoveLikeOnMovie(string liker, string movieId);
        void RemoveLikeOnSeries(string liker, string seriesId);
        void RemoveLikeOnSeason(string liker, string seriesId, string seasonId);
        void RemoveLikeOnEpisode(string liker, string seriesId, string seasonId, string episodeId);
        /// <summary>
        /// Note and critic removals are keyed by the note Guid alone. Removing a like on them also
        /// needs the liker.
        /// </summary>
        void RemoveNoteCategoryMovie(Guid noteId);
        void RemoveLikeOnNoteCategoryMovie(string liker, Guid noteId);
        /// <summary>
        /// Comment removals are keyed only by the comment Guid, whatever note or critic the comment
        /// belongs to.
        /// </summary>
        void RemoveCommentOnNoteCategoryMovie(Guid commentId);
        void RemoveNoteRoleOnMovie(Guid noteId);
        void RemoveLikeOnNoteRoleMovie(string liker, Guid noteId);
        void RemoveCommentOnNoteRoleMovie(Guid commentId);
        void RemoveNoteCategoryEpisode(Guid noteId);
        void RemoveLikeOnNoteCategoryEpisode(string liker, Guid noteId);
        void RemoveCommentOnNoteCategoryEpisode(Guid commentId);
        void RemoveLikeOnNoteRoleEpisode(string liker, Guid noteId);
        void RemoveCommentOnNoteRoleEpisode(Guid commentId);
        void RemoveNoteRoleOnEpisode(Guid noteId);
        void RemoveCriticMovie(Guid noteId);
        void RemoveLikeOnCriticMovie(string liker, Guid noteId);
        void RemoveCommentOnCriticMovie(Guid commentId);
        void RemoveCriticSeries(Guid noteId);
        void RemoveLikeOnCriticSeries(string liker, Guid noteId);
        void RemoveCommentOnCriticSeries(Guid commentId);
        void RemoveCriticSeason(Guid noteId);
        void RemoveLikeOnCriticSeason(string liker, Guid noteId);
        void RemoveCommentOnCriticSeason(Guid commentId);
        void RemoveCriticEpisode(Guid noteId);
        void RemoveLikeOnCriticEpisode(string liker, Guid noteId);
        void RemoveCommentOnCriticEpisode(Guid commentId);
    }
}
