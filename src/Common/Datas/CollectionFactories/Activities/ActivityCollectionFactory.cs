/*
 * Runs blocking writes against one MongoDB collection of activity documents: a whole-document
 * replacement keyed by Id and a set of deletions, each built from field equalities. Every method
 * opens the collection named CollectionName on Db through a different document type, so likes,
 * notes, critics and comments all sit in that one collection. The typed view lets each filter name
 * its own kind's fields. Conditions are joined with & into an AND of equality tests, and each
 * driver task is waited on synchronously, so callers block until the server answers and a failure
 * surfaces as an AggregateException.
 */
using Common.Core.Activities.Models;
using MongoDB.Driver;
using MoreLinq;
using System;

namespace Common.Datas.CollectionFactories.Activities
{
    /// <summary>
    /// Holds no state of its own; Db and CollectionName come from
    /// CollectionFactory&lt;ActivityData&gt;, and each call fetches the collection handle afresh.
    /// </summary>
    public class ActivityCollectionFactory : CollectionFactory<ActivityData>
    {
        /// <summary>
        /// Both arguments go straight to the base, and every method below reads them back to reach
        /// the same collection.
        /// </summary>
        public ActivityCollectionFactory(MongoDatabaseBase db, string collectionName)
            : base(db, collectionName)
        {
        }

        /// <summary>
        /// Replaces the stored document whose Id equals activity.Id with the serialised activity.
        /// With no match nothing is written and no error is raised, because no upsert option is
        /// passed.
        /// </summary>
        public void UpdateActivity(ActivityData activity)
        {
            // Stamped on the caller's own instance before the write, so the stored copy and the
            // object still held by the caller carry the same local-time UpdatedDate.
            activity.UpdatedDate = DateTime.Now;

            FilterDefinition<ActivityData> filter = Builders<ActivityData>.Filter.Eq(s => s.Id, activity.Id);

            // ReplaceOneAsync swaps the entire document, so a field left unset on activity is no
            // longer in the stored copy afterwards.
            Db.GetCollection<ActivityData>(CollectionName).ReplaceOneAsync(filter, activity).Wait();
        }

        #region Remove activities

        /// <summary>
        /// Deletes at most one document whose Id equals activityId, of any activity kind. An
        /// unknown id deletes nothing and does not throw.
        /// </summary>
        public void Remove(string activityId)
        {
            var activitiesCollection = Db.GetCollection<ActivityData>(CollectionName);

            // DeleteOneAsync stops at the first match, unlike the DeleteManyAsync calls below,
            // which remove every match.
            activitiesCollection.DeleteOneAsync(Builders<ActivityData>.Filter.Eq(s => s.Id, activityId)).Wait();
        }

        /// <summary>
        /// Deletes every like in which both LikerId and NewsId match, so repeated likes by the same
        /// user on the same item go together. Zero matches is a silent no-op.
        /// </summary>
        public void RemoveLikeOnNews(string liker, string newsId)
        {
            // Same collection as every other method, viewed as LikeOnNewsData only so the lambdas
            // can name LikerId and NewsId. The filter itself names no activity type, so matching
            // is by field values alone.
            var likesOnNewsCollection = Db.GetCollection<LikeOnNewsData>(CollectionName);

            var removeLikeFilter = Builders<LikeOnNewsData>.Filter.Eq(s => s.LikerId, liker)
                                            & Builders<LikeOnNewsData>.Filter.Eq(s => s.NewsId, newsId);

            likesOnNewsCollection.DeleteManyAsync(removeLikeFilter).Wait();
        }

        /// <summary>
        /// The value passed as newsId is compared against PersonId.
        /// </summary>
        public void RemoveLikeOnPerson(string liker, string newsId)
        {
            var likesOnPersonCollection = Db.GetCollection<LikeOnPersonData>(CollectionName);

            var removeLikeFilter = Builders<LikeOnPersonData>.Filter.Eq(s => s.LikerId, liker)
                                            & Builders<LikeOnPersonData>.Filter.Eq(s => s.PersonId, newsId);

            likesOnPersonCollection.DeleteManyAsync(removeLikeFilter).Wait();
        }

        public void RemoveLikeOnMovie(string liker, string movieId)
        {
            var likesOnMovieCollection = Db.GetCollection<LikeOnMovieData>(CollectionName);

            var removeLikeFilter = Builders<LikeOnMovieData>.Filter.Eq(s => s.LikerId, liker)
                                            & Builders<LikeOnMovieData>.Filter.Eq(s => s.MovieId, movieId);

            likesOnMovieCollection.DeleteManyAsync(removeLikeFilter).Wait();
        }

        public void RemoveLikeOnSeries(string liker, string seriesId)
        {
            var likesOnSeriesCollection = Db.GetCollection<LikeOnSeriesData>(CollectionName);

            var removeLikeFilter = Builders<LikeOnSeriesData>.Filter.Eq(s => s.LikerId, liker)
                                            & Builders<LikeOnSeriesData>.Filter.Eq(s => s.SeriesId, seriesId);

            likesOnSeriesCollection.DeleteManyAsync(removeLikeFilter).Wait();
        }

        /// <summary>
        /// A season like must also match the series id; all three equalities have to hold for a
        /// document to be deleted.
        /// </summary>
        public void RemoveLikeOnSeason(string liker, string seriesId, string seasonId)
        {
            var likesOnSeasonCollection = Db.GetCollection<LikeOnSeasonData>(CollectionName);

            var removeSeasonLikeFilter = Builders<LikeOnSeasonData>.Filter.Eq(s => s.LikerId, liker)
                                            & Builders<LikeOnSeasonData>.Filter.Eq(s => s.SeriesId, seriesId)
                                              & Builders<LikeOnSeasonData>.Filter.Eq(s => s.SeasonId, seasonId);

            likesOnSeasonCollection.DeleteManyAsync(removeSeasonLikeFilter).Wait();
        }

        /// <summary>
        /// Example: liker "u1", series "s", season "2", episode "5" deletes only likes with all
        /// four values equal, while the same user's like on episode "6" of that season stays.
        /// </summary>
        public void RemoveLikeOnEpisode(string liker, string seriesId, string seasonId, string episodeId)
        {
            var likesOnEpisodeCollection = Db.GetCollection<LikeOnEpisodeData>(CollectionName);

            var removeEpisodeLikeFilter = Builders<LikeOnEpisodeData>.Filter.Eq(s => s.LikerId, liker)
                                            & Builders<LikeOnEpisodeData>.Filter.Eq(s => s.SeriesId, seriesId)
                                              & Builders<LikeOnEpisodeData>.Filter.Eq(s => s.SeasonId, seasonId)
                                                & Builders<LikeOnEpisodeData>.Filter.Eq(s => s.EpisodeId, episodeId);

            likesOnEpisodeCollection.DeleteManyAsync(removeEpisodeLikeFilter).Wait();
        }

        /// <summary>
        /// Deletes every document whose CategoryNoteId equals noteId. The filter has no type
        /// condition, so it is not limited to note documents.
        /// </summary>
        public void RemoveNoteCategoryOnMovie(Guid noteId)
        {
            var noteCollection = Db.GetCollection<NoteOnMovieCategoryData>(CollectionName);

            var removeNoteFilter = Builders<NoteOnMovieCategoryData>.Filter.Eq(s => s.CategoryNoteId, noteId);

            noteCollection.DeleteManyAsync(removeNoteFilter).Wait();
        }

        /// <summary>
        /// Removes only this liker's likes on the note; the note itself is untouched.
        /// </summary>
        public void RemoveLikeOnNoteCategoryOnMovie(string liker, Guid noteId)
        {
            var likesOnNoteCategoryCollection = Db.GetCollection<LikeOnCategoryNoteData>(CollectionName);

            var removeNoteFilter = Builders<LikeOnCategoryNoteData>.Filter.Eq(s => s.LikerId, liker)
                                    & Builders<LikeOnCategoryNoteData>.Filter.Eq(s => s.CategoryNoteId, noteId);

            likesOnNoteCategoryCollection.DeleteManyAsync(removeNoteFilter).Wait();
        }

        /// <summary>
        /// Matches on CommentId alone, so neither the commenter nor the note it belongs to is
        /// needed.
        /// </summary>
        public void RemoveCommentOnNoteCategoryOnMovie(Guid commentId)
        {
            var cNotesCollection = Db.GetCollection<CommentOnCategoryNoteData>(CollectionName);

            var removeCommentFilter = Builders<CommentOnCategoryNoteData>.Filter.Eq(s => s.CommentId, commentId);

            cNotesCollection.DeleteManyAsync(removeCommentFilter).Wait();
        }

        /// <summary>
        /// Likes on a movie role note are keyed by the RoleNote guid, the same field
        /// RemoveNoteRoleOnMovie deletes notes by.
        /// </summary>
        public void RemoveLikeOnNoteRoleMovie(string liker, Guid noteId)
        {
            var likesOnNoteRoleCollection = Db.GetCollection<LikeOnMovieRoleNoteData>(CollectionName);

            var removeNoteFilter = Builders<LikeOnMovieRoleNoteData>.Filter.Eq(s => s.LikerId, liker)
                                    & Builders<LikeOnMovieRoleNoteData>.Filter.Eq(s => s.RoleNote, noteId);

            likesOnNoteRoleCollection.DeleteManyAsync(removeNoteFilter).Wait();
        }

        /// <summary>
        /// Deletes by RoleNote; likes and comments tied to the note are removed only through their
        /// own methods or by sharing that field value.
        /// </summary>
        public void RemoveNoteRoleOnMovie(Guid noteId)
        {
            var noteCollection = Db.GetCollection<NoteOnMovieRoleData>(CollectionName);

            var removeNoteFilter = Builders<NoteOnMovieRoleData>.Filter.Eq(s => s.RoleNote, noteId);

            noteCollection.DeleteManyAsync(removeNoteFilter).Wait();
        }

        public void RemoveCommentOnNoteRoleMovie(Guid commentId)
        {
            var cNotesCollection = Db.GetCollection<CommentOnMovieRoleNoteData>(CollectionName);

            var removeCommentFilter = Builders<CommentOnMovieRoleNoteData>.Filter.Eq(s => s.CommentId, commentId);

            cNotesCollection.DeleteManyAsync(removeCommentFilter).Wait();
        }

        /// <summary>
        /// Episode counterpart of RemoveNoteCategoryOnMovie, matching on CategoryNoteId through the
        /// episode note type.
        /// </summary>
        public void RemoveNoteCategoryOnEpisode(Guid noteId)
        {
            var noteCollection = Db.GetCollection<NoteOnEpisodeCategoryData>(CollectionName);

            var removeNoteFilter = Builders<NoteOnEpisodeCategoryData>.Filter.Eq(s => s.CategoryNoteId, noteId);

            noteCollection.DeleteManyAsync(removeNoteFilter).Wait();
        }

        /// <summary>
        /// Both the liker and the note guid must match, so other users' likes on the same note
        /// remain.
        /// </summary>
        public void RemoveLikeOnNoteCategoryEpisode(string liker, Guid noteId)
        {
            var likesOnNoteCategoryCollection = Db.GetCollection<LikeOnEpisodeCategoryNoteData>(CollectionName);

            var removeNoteFilter = Builders<LikeOnEpisodeCategoryNoteData>.Filter.Eq(s => s.LikerId, liker)
                                    & Builders<LikeOnEpisodeCategoryNoteData>.Filter.Eq(s => s.CategoryNoteId, noteId);

            likesOnNoteCategoryCollection.DeleteManyAsync(removeNoteFilter).Wait();
        }

        public void RemoveCommentOnNoteCategoryOnEpisode(Guid commentId)
        {
            var cNotesCollection = Db.GetCollection<CommentOnEpisodeCategoryNoteData>(CollectionName);

            var removeCommentFilter = Builders<CommentOnEpisodeCategoryNoteData>.Filter.Eq(s => s.CommentId, commentId);

            cNotesCollection.DeleteManyAsync(removeCommentFilter).Wait();
        }

        /// <summary>
        /// The noteId argument is matched against CriticId.
        /// </summary>
        public void RemoveCriticMovie(Guid noteId)
        {
            var noteCollection = Db.GetCollection<CriticOnMovieData>(CollectionName);

            var removeNoteFilter = Builders<CriticOnMovieData>.Filter.Eq(s => s.CriticId, noteId);

            noteCollection.DeleteManyAsync(removeNoteFilter).Wait();
        }

        /// <summary>
        /// Critic likes store the liker under Liker rather than LikerId, so this filter names that
        /// field.
        /// </summary>
        public void RemoveLikeOnCriticMovie(string liker, Guid noteId)
        {
            var likesOnNoteCollection = Db.GetCollection<LikeOnCriticMovieData>(CollectionName);

            var removeNoteFilter = Builders<LikeOnCriticMovieData>.Filter.Eq(s => s.Liker, liker)
                                    & Builders<LikeOnCriticMovieData>.Filter.Eq(s => s.CriticId, noteId);

            likesOnNoteCollection.DeleteManyAsync(removeNoteFilter).Wait();
        }

        /// <summary>
        /// Deletes episode role notes by RoleNote, the key RemoveLikeOnNoteRoleEpisode also filters
        /// on.
        /// </summary>
        public void RemoveNoteRoleOnEpisode(Guid noteId)
        {
            var noteCollection = Db.GetCollection<NoteOnEpisodeRoleData>(CollectionName);

            var removeNoteFilter = Builders<NoteOnEpisodeRoleData>.Filter.Eq(s => s.RoleNote, noteId);

            noteCollection.DeleteManyAsync(removeNoteFilter).Wait();
        }

        public void RemoveLikeOnNoteRoleEpisode(string liker, Guid noteId)
        {
            var likesOnNoteRoleCollection = Db.GetCollection<LikeOnEpisodeRoleNoteData>(CollectionName);

            var removeNoteFilter = Builders<LikeOnEpisodeRoleNoteData>.Filter.Eq(s => s.LikerId, liker)
                                    & Builders<LikeOnEpisodeRoleNoteData>.Filter.Eq(s => s.RoleNote, noteId);

            likesOnNoteRoleCollection.DeleteManyAsync(removeNoteFilter).Wait();
        }

        /// <summary>
        /// Season critics are deleted by CriticId only; no series or season id is checked.
        /// </summary>
        public void RemoveCriticSeason(Guid noteId)
        {
            var noteCollection = Db.GetCollection<CriticOnSeasonData>(CollectionName);

            var removeNoteFilter = Builders<CriticOnSeasonData>.Filter.Eq(s => s.CriticId, noteId);

            noteCollection.DeleteManyAsync(removeNoteFilter).Wait();
        }

        /// <summary>
        /// Deletes by CommentId through the series critic comment type.
        /// </summary>
        public void RemoveCommentOnCriticSeries(Guid commentId)
        {
            var cNotesColl = Db.GetCollection<CommentOnCriticSeriesData>(CollectionName);

            var removeCommentFilter = Builders<CommentOnCriticSeriesData>.Filter.Eq(s => s.CommentId, commentId);

            cNotesColl.DeleteManyAsync(removeCommentFilter).Wait();
        }

        /// <summary>
        /// Matches on CommentId only, the key carried by CommentOnEpisodeRoleNoteData.
        /// </summary>
        public void RemoveCommentOnNoteRoleEpisode(Guid commentId)
        {
            var cNotesCollection = Db.GetCollection<CommentOnEpisodeRoleNoteData>(CollectionName);

            var removeCommentFilter = Builders<CommentOnEpisodeRoleNoteData>.Filter.Eq(s => s.CommentId, commentId);

            cNotesCollection.DeleteManyAsync(removeCommentFilter).Wait();
        }

        public void RemoveCommentOnCriticMovie(Guid commentId)
        {
            var cNotesCollection = Db.GetCollection<CommentOnCriticMovieData>(CollectionName);

            var removeCommentFilter = Builders<CommentOnCriticMovieData>.Filter.Eq(s => s.CommentId, commentId);

            cNotesCollection.DeleteManyAsync(removeCommentFilter).Wait();
        }

        /// <summary>
        /// Internal, so only code in the same assembly can call it, unlike the public methods
        /// around it.
        /// </summary>
        internal void RemoveLikeOnCriticEpisode(string liker, Guid noteId)
        {
            var likesOnNoteCollection = Db.GetCollection<LikeOnCriticEpisodeData>(CollectionName);

            var removeNoteFilter = Builders<LikeOnCriticEpisodeData>.Filter.Eq(s => s.Liker, liker)
                                    & Builders<LikeOnCriticEpisodeData>.Filter.Eq(s => s.CriticId, noteId);

            likesOnNoteCollection.DeleteManyAsync(removeNoteFilter).Wait();
        }

        /// <summary>
        /// Series critics are deleted by CriticId, the same key the series critic likes below are
        /// matched on.
        /// </summary>
        public void RemoveCriticSeries(Guid noteId)
        {
            var noteCollection = Db.GetCollection<CriticOnSeriesData>(CollectionName);

            var removeNoteFilter = Builders<CriticOnSeriesData>.Filter.Eq(s => s.CriticId, noteId);

            noteCollection.DeleteManyAsync(removeNoteFilter).Wait();
        }

        public void RemoveLikeOnCriticSeries(string liker, Guid noteId)
        {
            var likesOnNoteCollection = Db.GetCollection<LikeOnCriticSeriesData>(CollectionName);

            var removeNoteFilter = Builders<LikeOnCriticSeriesData>.Filter.Eq(s => s.Liker, liker)
                                    & Builders<LikeOnCriticSeriesData>.Filter.Eq(s => s.CriticId, noteId);

            likesOnNoteCollection.DeleteManyAsync(removeNoteFilter).Wait();
        }

        /// <summary>
        /// Liker plus CriticId, as for the other critic like removals.
        /// </summary>
        public void RemoveLikeOnCriticSeason(string liker, Guid noteId)
        {
            var likesOnNoteCollection = Db.GetCollection<LikeOnCriticSeasonData>(CollectionName);

            var removeNoteFilter = Builders<LikeOnCriticSeasonData>.Filter.Eq(s => s.Liker, liker)
                                    & Builders<LikeOnCriticSeasonData>.Filter.Eq(s => s.CriticId, noteId);

            likesOnNoteCollection.DeleteManyAsync(removeNoteFilter).Wait();
        }

        public void RemoveCommentOnCriticSeason(Guid commentId)
        {
            var commentsCollection = Db.GetCollection<CommentOnCriticSeasonData>(CollectionName);

            var removeCommentFilter = Builders<CommentOnCriticSeasonData>.Filter.Eq(s => s.CommentId, commentId);

            commentsCollection.DeleteManyAsync(removeCommentFilter).Wait();
        }

        /// <summary>
        /// Episode critics are deleted by CriticId, with no series, season or episode id in the
        /// filter.
        /// </summary>
        public void RemoveCriticEpisode(Guid noteId)
        {
            var noteCollection = Db.GetCollection<CriticOnEpisodeData>(CollectionName);

            var removeNoteFilter = Builders<CriticOnEpisodeData>.Filter.Eq(s => s.CriticId, noteId);

            noteCollection.DeleteManyAsync(removeNoteFilter).Wait();
        }

        /// <summary>
        /// Last of the comment removals; like the others, it deletes every document carrying this
        /// CommentId.
        /// </summary>
        public void RemoveCommentOnCriticEpisode(Guid commentId)
        {
            var cNotesColl = Db.GetCollection<CommentOnCriticEpisodeData>(CollectionName);

            var removeCommentFilter = Builders<CommentOnCriticEpisodeData>.Filter.Eq(s => s.CommentId, commentId);

            cNotesColl.DeleteManyAsync(removeCommentFilter).Wait();
        }
        #endregion
    }
}
