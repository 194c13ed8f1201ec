/*
 * Checks the arguments of each write on the shared activity store, then forwards the write to the
 * matching method of MongoContext.Instance.Activities. The class keeps no state of its own. Add is
 * an upsert: it looks the id up through the collection query, updates when a record exists and
 * inserts otherwise. Each Remove method deletes one kind of activity record. A record is addressed
 * by an entity id, by a liker plus a content path (series, season, episode), or by a note or
 * comment Guid. Every check runs before the store call, so a failed check leaves the store
 * unchanged.
 */
using System;
using System.Linq;
using Common.Datas;
using Common.Datas.CollectionFactories.Activities;
using Evrifen.Service.Utilities;

namespace Common.Updaters.Activities
{
    public class ActivityUpdater : IActivityUpdater
    {
        /// <summary>
        /// A null activity throws ArgumentNullException. An id that Utility.IsNullOrEmpty flags
        /// throws a plain Exception. Nothing is written in either case.
        /// </summary>
        public void Add(ActivityData activity)
        {
            if (activity == null)
            {
                throw new ArgumentNullException(nameof(activity));
            }

            if (Utility.IsNullOrEmpty(activity.Id))
            {
                throw new Exception("Cannot save activity with empty's id");
            }

            // SingleOrDefault assumes Id is unique in the collection. No match leads to the insert
            // below and one match leads to UpdateActivity. Two or more records with this Id make
            // SingleOrDefault throw InvalidOperationException, and nothing is written.
            if (MongoContext.Instance.Activities.GetCollectionQuery().SingleOrDefault(a => a.Id == activity.Id) != null)
            { 
                MongoContext.Instance.Activities.UpdateActivity(activity);
                // Returning here keeps an existing record from being inserted again under the same
                // Id.
                return;
            }

            MongoContext.Instance.Activities.Add(activity);
        }

        /// <summary>
        /// Deletes one activity record by its id. Any id that Utility.IsNullOrEmpty flags is
        /// reported as ArgumentNullException, even when it is an empty string rather than null.
        /// </summary>
        public void Remove(string activityId)
        {
            if (Utility.IsNullOrEmpty(activityId))
            {
                throw new ArgumentNullException(nameof(activityId));
            }

            MongoContext.Instance.Activities.Remove(activityId);
        }

        /// <summary>
        /// Both ids are checked in parameter order. When both are missing, the exception names
        /// liker, because that check comes first.
        /// </summary>
        public void RemoveLikeOnNews(string liker, string newsId)
        {
            if (Utility.IsNullOrEmpty(liker))
            {
                throw new ArgumentNullException(nameof(liker));
            }

            if (Utility.IsNullOrEmpty(newsId))
            {
                throw new ArgumentNullException(nameof(newsId));
            }

            MongoContext.Instance.Activities.RemoveLikeOnNews(liker, newsId);

        }

        /// <summary>
        /// Same guard order as RemoveLikeOnNews, for a like on a person.
        /// </summary>
        public void RemoveLikeOnPerson(string liker, string personId)
        {
            if (Utility.IsNullOrEmpty(liker))
            {
                throw new ArgumentNullException(nameof(liker));
            }

            if (Utility.IsNullOrEmpty(personId))
            {
                throw new ArgumentNullException(nameof(personId));
            }

            MongoContext.Instance.Activities.RemoveLikeOnPerson(liker, personId);

        }

        /// <summary>
        /// Same guard order, for a like on a movie.
        /// </summary>
        public void RemoveLikeOnMovie(string liker, string movieId)
        {
            if (Utility.IsNullOrEmpty(liker))
            {
                throw new ArgumentNullException(nameof(liker));
            }

            if (Utility.IsNullOrEmpty(movieId))
            {
                throw new ArgumentNullException(nameof(movieId));
            }

            MongoContext.Instance.Activities.RemoveLikeOnMovie(liker, movieId);

        }

        /// <summary>
        /// Same guard order, for a like on a series as a whole.
        /// </summary>
        public void RemoveLikeOnSeries(string liker, string seriesId)
        {
            if (Utility.IsNullOrEmpty(liker))
            {
                throw new ArgumentNullException(nameof(liker));
            }

            if (Utility.IsNullOrEmpty(seriesId))
            {
                throw new ArgumentNullException(nameof(seriesId));
            }

            MongoContext.Instance.Activities.RemoveLikeOnSeries(liker, seriesId);

        }

        /// <summary>
        /// A season is addressed by its series id and season id together. All three strings are
        /// checked in parameter order, and the first empty one is named in the exception.
        /// </summary>
        public void RemoveLikeOnSeason(string liker, string seriesId, string seasonId)
        {
            if (Utility.IsNullOrEmpty(liker))
            {
                throw new ArgumentNullException(nameof(liker));
            }

            if (Utility.IsNullOrEmpty(seriesId))
            {
                throw new ArgumentNullException(nameof(seriesId));
            }

            if (Utility.IsNullOrEmpty(seasonId))
            {
                throw new ArgumentNullException(nameof(seasonId));
            }

            MongoContext.Instance.Activities.RemoveLikeOnSeason(liker, seriesId, seasonId);

        }

        /// <summary>
        /// An episode like needs the full path of liker, series, season and episode. The first
        /// empty one of the four stops the call before the store is reached.
        /// </summary>
        public void RemoveLikeOnEpisode(string liker, string seriesId, string seasonId, string episodeId)
        {
            if (Utility.IsNullOrEmpty(liker))
            {
                throw new ArgumentNullException(nameof(liker));
            }

            if (Utility.IsNullOrEmpty(seriesId))
            {
                throw new ArgumentNullException(nameof(seriesId));
            }

            if (Utility.IsNullOrEmpty(seasonId))
            {
                throw new ArgumentNullException(nameof(seasonId));
            }

            if (Utility.IsNullOrEmpty(episodeId))
            {
                throw new ArgumentNullException(nameof(episodeId));
            }

            MongoContext.Instance.Activities.RemoveLikeOnEpisode(liker, seriesId, seasonId, episodeId);
        }

        /// <summary>
        /// Unlike the like and comment removals, this method takes the Guid as given: Guid.Empty is
        /// not rejected and goes straight to RemoveNoteCategoryOnMovie.
        /// </summary>
        public void RemoveNoteCategoryMovie(Guid noteId)
        {
            MongoContext.Instance.Activities.RemoveNoteCategoryOnMovie(noteId);
        }

        public void RemoveLikeOnNoteCategoryMovie(string liker, Guid noteId)
        {
            if (Utility.IsNullOrEmpty(liker))
            {
                throw new ArgumentNullException(nameof(liker));
            }

            // Guid is a value type and cannot be null, so Guid.Empty stands for a missing id. It
            // is reported with ArgumentNullException to match the string checks.
            if (noteId.Equals(Guid.Empty))
            {
                throw new ArgumentNullException(nameof(noteId));
            }

            MongoContext.Instance.Activities.RemoveLikeOnNoteCategoryOnMovie(liker, noteId);
        }

        /// <summary>
        /// The comment's Guid alone addresses the record; no owner or movie id is passed.
        /// Guid.Empty is rejected.
        /// </summary>
        public void RemoveCommentOnNoteCategoryMovie(Guid commentId)
        {

            if (commentId.Equals(Guid.Empty))
            {
                throw new ArgumentNullException(nameof(commentId));
            }

            MongoContext.Instance.Activities.RemoveCommentOnNoteCategoryOnMovie(commentId);
        }

        /// <summary>
        /// Passes noteId through unchecked, as RemoveNoteCategoryMovie does.
        /// </summary>
        public void RemoveNoteRoleOnMovie(Guid noteId)
        {
            MongoContext.Instance.Activities.RemoveNoteRoleOnMovie(noteId);
        }

        /// <summary>
        /// The first parameter is named noter here. It is checked and forwarded in the same
        /// position that liker takes in the sibling methods.
        /// </summary>
        public void RemoveLikeOnNoteRoleMovie(string noter, Guid noteId)
        {
            if (Utility.IsNullOrEmpty(noter))
            {
                throw new ArgumentNullException(nameof(noter));
            }

            if (noteId.Equals(Guid.Empty))
            {
                throw new ArgumentNullException(nameof(noteId));
            }

            MongoContext.Instance.Activities.RemoveLikeOnNoteRoleMovie(noter, noteId);
        }

        /// <summary>
        /// Only Guid.Empty is rejected; any other Guid is forwarded whether or not a matching
        /// record exists.
        /// </summary>
        public void RemoveCommentOnNoteRoleMovie(Guid commentId)
        {

            if (commentId.Equals(Guid.Empty))
            {
                throw new ArgumentNullException(nameof(commentId));
            }

            MongoContext.Instance.Activities.RemoveCommentOnNoteRoleMovie(commentId);
        }

        /// <summary>
        /// Episode counterpart of RemoveNoteCategoryMovie; noteId is not checked here either.
        /// </summary>
        public void RemoveNoteCategoryEpisode(Guid noteId)
        {
            MongoContext.Instance.Activities.RemoveNoteCategoryOnEpisode(noteId);
        }

        /// <summary>
        /// The liker string is checked before the note Guid, and both must be present.
        /// </summary>
        public void RemoveLikeOnNoteCategoryEpisode(string liker, Guid noteId)
        {
            if (Utility.IsNullOrEmpty(liker))
            {
                throw new ArgumentNullException(nameof(liker));
            }

            if (noteId.Equals(Guid.Empty))
            {
                throw new ArgumentNullException(nameof(noteId));
            }

            MongoContext.Instance.Activities.RemoveLikeOnNoteCategoryEpisode(liker, noteId);
        }

        /// <summary>
        /// Episode counterpart of RemoveCommentOnNoteCategoryMovie, with the same Guid.Empty check.
        /// </summary>
        public void RemoveCommentOnNoteCategoryEpisode(Guid commentId)
        {

            if (commentId.Equals(Guid.Empty))
            {
                throw new ArgumentNullException(nameof(commentId));
            }

            MongoContext.Instance.Activities.RemoveCommentOnNoteCategoryOnEpisode(commentId);
        }

        /// <summary>
        /// Same two checks as RemoveLikeOnNoteCategoryEpisode, for a role note.
        /// </summary>
        public void RemoveLikeOnNoteRoleEpisode(string liker, Guid noteId)
        {
            if (Utility.IsNullOrEmpty(liker))
            {
                throw new ArgumentNullException(nameof(liker));
            }

            if (noteId.Equals(Guid.Empty))
            {
                throw new ArgumentNullException(nameof(noteId));
            }

            MongoContext.Instance.Activities.RemoveLikeOnNoteRoleEpisode(liker, noteId);
        }

        /// <summary>
        /// Rejects Guid.Empty, then forwards the comment id to the role-note store call.
        /// </summary>
        public void RemoveCommentOnNoteRoleEpisode(Guid commentId)
        {

            if (commentId.Equals(Guid.Empty))
            {
                throw new ArgumentNullException(nameof(commentId));
            }

            MongoContext.Instance.Activities.RemoveCommentOnNoteRoleEpisode(commentId);
        }

        /// <summary>
        /// Forwards noteId without any check.
        /// </summary>
        public void RemoveNoteRoleOnEpisode(Guid noteId)
        {
            MongoContext.Instance.Activities.RemoveNoteRoleOnEpisode(noteId);
        }
        /// <summary>
        /// The critic removals for movies, series, seasons and episodes share one shape. The critic
        /// itself is removed by an unchecked Guid, while removing a like or a comment on it checks
        /// its ids first.
        /// </summary>
        public void RemoveCriticMovie(Guid noteId)
        {
            MongoContext.Instance.Activities.RemoveCriticMovie(noteId);
        }

        /// <summary>
        /// The liker is checked before the note Guid.
        /// </summary>
        public void RemoveLikeOnCriticMovie(string liker, Guid noteId)
        {
            if (Utility.IsNullOrEmpty(liker))
            {
                throw new ArgumentNullException(nameof(liker));
            }

            if (noteId.Equals(Guid.Empty))
            {
                throw new ArgumentNullException(nameof(noteId));
            }

            MongoContext.Instance.Activities.RemoveLikeOnCriticMovie(liker, noteId);
        }

        /// <summary>
        /// Only the comment Guid addresses the record, and Guid.Empty is rejected.
        /// </summary>
        public void RemoveCommentOnCriticMovie(Guid commentId)
        {

            if (commentId.Equals(Guid.Empty))
            {
                throw new ArgumentNullException(nameof(commentId));
            }

            MongoContext.Instance.Activities.RemoveCommentOnCriticMovie(commentId);
        }

        /// <summary>
        /// Series counterpart of RemoveCriticMovie; noteId is unchecked.
        /// </summary>
        public void RemoveCriticSeries(Guid noteId)
        {
            MongoContext.Instance.Activities.RemoveCriticSeries(noteId);
        }

        /// <summary>
        /// Same two checks as RemoveLikeOnCriticMovie.
        /// </summary>
        public void RemoveLikeOnCriticSeries(string liker, Guid noteId)
        {
            if (Utility.IsNullOrEmpty(liker))
            {
                throw new ArgumentNullException(nameof(liker));
            }

            if (noteId.Equals(Guid.Empty))
            {
                throw new ArgumentNullException(nameof(noteId));
            }

            MongoContext.Instance.Activities.RemoveLikeOnCriticSeries(liker, noteId);
        }

        /// <summary>
        /// Guid.Empty is rejected before the series store call.
        /// </summary>
        public void RemoveCommentOnCriticSeries(Guid commentId)
        {

            if (commentId.Equals(Guid.Empty))
            {
                throw new ArgumentNullException(nameof(commentId));
            }

            MongoContext.Instance.Activities.RemoveCommentOnCriticSeries(commentId);

        }
        /// <summary>
        /// Season counterpart of RemoveCriticMovie. Only the note Guid is passed, with no series
        /// id.
        /// </summary>
        public void RemoveCriticSeason(Guid noteId)
        {
            MongoContext.Instance.Activities.RemoveCriticSeason(noteId);
        }

        /// <summary>
        /// The liker and the note Guid are both required.
        /// </summary>
        public void RemoveLikeOnCriticSeason(string liker, Guid noteId)
        {
            if (Utility.IsNullOrEmpty(liker))
            {
                throw new ArgumentNullException(nameof(liker));
            }

            if (noteId.Equals(Guid.Empty))
            {
                throw new ArgumentNullException(nameof(noteId));
            }

            MongoContext.Instance.Activities.RemoveLikeOnCriticSeason(liker, noteId);
        }

        /// <summary>
        /// Guid.Empty is rejected before the season store call.
        /// </summary>
        public void RemoveCommentOnCriticSeason(Guid commentId)
        {

            if (commentId.Equals(Guid.Empty))
            {
                throw new ArgumentNullException(nameof(commentId));
            }

            MongoContext.Instance.Activities.RemoveCommentOnCriticSeason(commentId);

        }

        /// <summary>
        /// Episode counterpart of RemoveCriticMovie; noteId is unchecked.
        /// </summary>
        public void RemoveCriticEpisode(Guid noteId)
        {
            MongoContext.Instance.Activities.RemoveCriticEpisode(noteId);
        }

        /// <summary>
        /// The liker is checked before the note Guid.
        /// </summary>
        public void RemoveLikeOnCriticEpisode(string liker, Guid noteId)
        {
            if (Utility.IsNullOrEmpty(liker))
            {
                throw new ArgumentNullException(nameof(liker));
            }

            if (noteId.Equals(Guid.Empty))
            {
                throw new ArgumentNullException(nameof(noteId));
            }

            MongoContext.Instance.Activities.RemoveLikeOnCriticEpisode(liker, noteId);
        }

        /// <summary>
        /// Guid.Empty is rejected before the episode store call.
        /// </summary>
        public void RemoveCommentOnCriticEpisode(Guid commentId)
        {
            
            if (commentId.Equals(Guid.Empty))
            {
                throw new ArgumentNullException(nameof(commentId));
            }

            MongoContext.Instance.Activities.RemoveCommentOnCriticEpisode(commentId);
        }
    }
}
