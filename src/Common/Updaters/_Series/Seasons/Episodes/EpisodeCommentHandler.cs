/*
 * Manages comments on one episode of a series: adding a top-level comment, removing it, replying
 * to an existing comment, removing a reply, and liking or unliking a comment. Every public method
 * first loads the series by id, then finds the season and the episode inside it, and throws when
 * any of the three is missing. Each change is applied through a builder to two places: the episode
 * stored in the series, and the user's own entry for that episode, reached through the user's
 * series, season and episode entries. The series is then saved through the series updater named
 * Normal, and the user through the user updater. Adding a top-level comment also records an
 * activity for the commentator, and removing one clears that activity when the commentator can
 * still be found.
 */
using System;
using System.Linq;
using Common.Core.Users.Critics;
using Common.Exceptions;
using Common.Factories;
using Common.Providers._Series;
using Common.Providers.Users;
using Common.SharedObject.Conversations;
using Common.SharedObject.ESeries;
using Common.Updaters.Activities;
using Common.Updaters.Movies;
using Unity;

namespace Common.Updaters._Series.Seasons.Episodes
{
    /// <summary>
    /// Container and GetUserParameter are inherited, and every dependency below is resolved from
    /// Container fresh on each call.
    /// </summary>
    public class EpisodeCommentHandler : ItemCommentHandler, IEpisodeCommentHandler
    {
        /// <summary>
        /// The comment object is created once, and that same instance is attached to both the
        /// episode and the user's episode entry, so both sides carry one Id. The user is saved,
        /// then the series, and then the activity is written. The created comment is returned to
        /// the caller.
        /// </summary>
        public SharedObject.LocalComment AddComment(string entityId, string seasonId, string episodeId, string commentator, string comment)
        {
            // The commentator id is checked before any lookup, and a failure throws
            // NotSupportedException carrying the parameter name.
            if (!Evrifen.Service.Utilities.Utility.IsObjectId(commentator))
                throw new NotSupportedException(nameof(commentator));

            var series = Container.Resolve<ISeriesProvider>().GetSeriesId(entityId);
            if (series == null)
                throw new Exception($"series with {entityId} does longer exist");

            // When Seasons or Episodes is null, the null-conditional call gives null, so a missing
            // collection throws the same exception as a missing id.
            var season = series.Seasons?.FirstOrDefault(a => a.Id == seasonId);
            if (season == null)
                throw new Exception($"season with {seasonId} for {entityId} movie's does longer exist");

            var episode = season.Episodes?.FirstOrDefault(a => a.Id == episodeId);
            if (episode == null)
                throw new Exception($"episode {episodeId} for season {seasonId} for movie {entityId}  does longer exist");

            var user = Container.Resolve<IUserProvider>().GetUserByIdentifier(commentator);
            if (user == null)
                throw new Exception($"user with {commentator} does longer exist");

            // The user's series entry comes from a provider resolved with this user's parameter.
            // The season entry is then built from it, and the episode entry from the season entry,
            // each step taking the previous result.
            var seriesLiked = Container.Resolve<ISeriesLikedAdderProvider>(GetUserParameter(user)).GetSeries(series);

            var seasonLiked = Container.Resolve<ISeasonAdderProvider>().GetSeason(seriesLiked, season);

            var episodeLiked = Container.Resolve<IEpisodeAdderProvider>().GetEpisode(seasonLiked, episode);

            var commentObj = Container.Resolve<Updaters.Notes.ICommentFactory>().CreateComment(commentator, comment);

            var builder = Container.Resolve<Updaters.Notes.IElementCommentBuilder>();

            // Both sides get the same instance, so later removals can find the user's copy with
            // the Guid taken from the episode side.
            builder.AddComment(episode, commentObj);
            builder.AddComment(episodeLiked, commentObj);

            Container.Resolve<Users.IUserUpdater>().UpdateUser(user);

            Container.Resolve<ISeriesUpdater>(EntityUpdaterType.Normal.ToString()).Update(series);

            // The activity is keyed by the comment Id, and Remove later passes that same Id to the
            // activity updater.
            Container.Resolve<ICommentOnEpisodeActivityUpdater>(GetUserParameter(user)).Add(commentObj.Id, entityId, seasonId, episodeId, commentObj.Commentator);

            return commentObj;
        }

        /// <summary>
        /// Removes a top-level comment by id and returns quietly when the episode has no such
        /// comment. The owner is taken from the comment's Commentator, not from any argument. The
        /// user's entries are only searched here, never created.
        /// </summary>
        public void Remove(Guid id, string entityId, string seasonId, string episodeId)
        {
            var series = Container.Resolve<ISeriesProvider>().GetSeriesId(entityId);
            if (series == null)
                throw new Exception($"movie with {entityId} dose longer exist");

            var season = series.Seasons?.FirstOrDefault(a => a.Id == seasonId);
            if (season == null)
                throw new Exception($"season with {seasonId} for {entityId} movie's does longer exist");

            var episode = season.Episodes?.FirstOrDefault(a => a.Id == episodeId);
            if (episode == null)
                throw new Exception($"episode {episodeId} for season {seasonId} for movie {entityId}  does longer exist");

            var comment = episode.Comments?.FirstOrDefault(a => a.Id == id);
            if (comment == null)
                return;

            var builder = Container.Resolve<Updaters.Notes.IElementCommentBuilder>();

            var user = Container.Resolve<IUserProvider>().GetUserByIdentifier(comment.Commentator);

            // If the commentator no longer resolves, user is null and the whole user side is
            // skipped. The episode comment is still removed and the series saved, and the activity
            // removal is skipped further down.
            var seriesLiked = user?.Series.Elements.FirstOrDefault(a => a.Series?.Id == entityId);

            if (seriesLiked != null)
            {
                var seasonLiked = seriesLiked.SeasonLikeds?.FirstOrDefault(a => a.Season?.Id == seasonId);
                var episodeLiked = seasonLiked?.EpisodeLikeds?.FirstOrDefault(a => a.Episode?.Id == episodeId);

                if (episodeLiked != null)
                    builder.RemoveComment(episodeLiked, id);

                // The user is saved whenever a series entry exists, even if no matching episode
                // entry was found.
                Container.Resolve<Users.IUserUpdater>().UpdateUser(user);
            }

            builder.RemoveComment(episode, id);

            Container.Resolve<ISeriesUpdater>(EntityUpdaterType.Normal.ToString()).Update(series);

            if (user == null)
                return;

            Container.Resolve<ICommentOnEpisodeActivityUpdater>(GetUserParameter(user)).Remove(comment.Id);
        }

        /// <summary>
        /// Adds a reply under an existing comment of the episode. The parent is looked up first,
        /// and an unknown parent throws CommentEpisodeNotExistException before anything is changed.
        /// The reply is then added under the parent on the series side and the series is saved.
        /// After that the same reply is mirrored under the user's copy of the parent.
        /// </summary>
        public SharedObject.LocalComment AddCommentToComment(string entityId, string seasonId, string episodeId, Guid commentParentId, string commentator, string comment)
        {
            if (!Evrifen.Service.Utilities.Utility.IsObjectId(commentator))
                throw new NotSupportedException(nameof(commentator));

            var series = Container.Resolve<ISeriesProvider>().GetSeriesId(entityId);
            if (series == null)
                throw new Exception($"movie with {entityId} does longer exist");

            var season = series.Seasons?.FirstOrDefault(a => a.Id == seasonId);
            if (season == null)
                throw new Exception($"season with {seasonId} for {entityId} movie's does longer exist");

            var episode = season.Episodes?.FirstOrDefault(a => a.Id == episodeId);
            if (episode == null)
                throw new Exception($"episode {episodeId} for season {seasonId} for movie {entityId}  does longer exist");

            var builder = Container.Resolve<Updaters.Notes.IElementCommentBuilder>();

            var repository = Container.Resolve<IUserProvider>();

            var newComment = Container.Resolve<Updaters.Notes.ICommentFactory>().CreateComment(commentator, comment);

            var commentParent = Container.Resolve<ICommentRecursiveFinder>().Find(episode, commentParentId);

            if (commentParent == null)
                throw new CommentEpisodeNotExistException(entityId, seasonId, episodeId, commentParentId.ToString());

            builder.AddComment(commentParent, newComment);

            Container.Resolve<ISeriesUpdater>(EntityUpdaterType.Normal.ToString()).Update(series);

            var user = repository.GetUserByIdentifier(commentator);
            if (user == null)
                throw new Exception($"user with {commentator} does longer exist");

            var seriesLiked = Container.Resolve<ISeriesLikedAdderProvider>(GetUserParameter(user)).GetSeries(series);
            var seasonLiked = Container.Resolve<ISeasonAdderProvider>().GetSeason(seriesLiked, season);
            var episodeLiked = Container.Resolve<IEpisodeAdderProvider>().GetEpisode(seasonLiked, episode);
            // This maps the episode-side parent to the matching comment in the user's episode
            // entry. If no match is returned, the reply exists only on the series side and the
            // user is not saved.
            var userCommentParent = Container.Resolve<IItemLikedCommentAdderProvider>().GetComment(episodeLiked, commentParent);

            if (userCommentParent == null)
                return newComment;

            builder.AddComment(userCommentParent, newComment);

            Container.Resolve<Users.IUserUpdater>().UpdateUser(user);

            return newComment;
        }

        /// <summary>
        /// Removes a reply. The parent is found through the same finder used for adding replies,
        /// but the reply itself must be a direct child of that parent. A missing reply throws
        /// before anything is changed.
        /// </summary>
        public void RemoveCommentFromComment(Guid commentId, Guid commentParentId, string entityId, string seasonId, string episodeId)
        {
            var series = Container.Resolve<ISeriesProvider>().GetSeriesId(entityId);
            if (series == null)
                throw new Exception($"movie with {entityId} does longer exist");

            var season = series.Seasons?.FirstOrDefault(a => a.Id == seasonId);
            if (season == null)
                throw new Exception($"season with {seasonId} for {entityId} movie's does longer exist");

            var episode = season.Episodes?.FirstOrDefault(a => a.Id == episodeId);
            if (episode == null)
                throw new Exception($"episode {episodeId} for season {seasonId} for movie {entityId}  does longer exist");

            var commentParent = Container.Resolve<ICommentRecursiveFinder>().Find(episode, commentParentId);
            if (commentParent == null)
                throw new CommentEpisodeNotExistException(entityId, seasonId, episodeId, commentParentId.ToString());

            var comment = commentParent.Comments.FirstOrDefault(a => a.Id == commentId);
            if (comment == null)
                throw new Exception($"comment with {commentParentId} does longer contain comment with {commentId}");

            var builder = Container.Resolve<Updaters.Notes.IElementCommentBuilder>();

            var repository = Container.Resolve<IUserProvider>();

            // The series side is changed and saved before the commentator is looked up, so a
            // missing user throws only after the episode has already lost the reply.
            builder.RemoveComment(commentParent, commentId);

            Container.Resolve<ISeriesUpdater>(EntityUpdaterType.Normal.ToString()).Update(series);

            var user = repository.GetUserByIdentifier(comment.Commentator);
            if (user == null)
                throw new Exception($"user with {comment.Commentator} does longer exist");

            // The season and episode entries are searched rather than built. On the user side, the
            // parent is looked for only among the top-level comments of the user's episode entry.
            var seriesLiked = Container.Resolve<ISeriesLikedAdderProvider>(GetUserParameter(user)).GetSeries(series);
            var seasonLiked = seriesLiked.SeasonLikeds?.FirstOrDefault(a => a.Season?.Id == seasonId);
            var episodeLiked = seasonLiked?.EpisodeLikeds?.FirstOrDefault(a => a.Episode?.Id == episodeId);
            var userCommentParent = episodeLiked?.Comments.FirstOrDefault(a=> a.Id == commentParentId);

            // For example, a parent P that is a top-level comment matches here and the user's copy
            // loses the reply. A parent nested under another comment gives null, and the method
            // returns without saving the user.
            if (userCommentParent == null)
                return;

            builder.RemoveComment(userCommentParent, commentId);

            Container.Resolve<Users.IUserUpdater>().UpdateUser(user);
        }

        /// <summary>
        /// The identifier is the user doing the liking. tolike is passed unchanged to both
        /// BuildLike calls. The user's copy of the comment is updated and saved first, then the
        /// series copy.
        /// </summary>
        public void LikeComment(string identifier, string seriesId, string seasonId, string episodeId, Guid commentId, bool tolike)
        {
            if (!Evrifen.Service.Utilities.Utility.IsObjectId(identifier))
                throw new NotSupportedException(nameof(identifier));

            var series = Container.Resolve<ISeriesProvider>().GetSeriesId(seriesId);
            if (series == null)
                throw new SeriesNotExistException(seriesId);

            var season = series.Seasons?.FirstOrDefault(a => a.Id == seasonId);
            if (season == null)
                throw new SeasonNotExistException(seriesId, seasonId);

            var episode = season.Episodes?.FirstOrDefault(a => a.Id == episodeId);
            if (episode == null)
                throw new EpisodeNotExistException(seriesId, seasonId, episodeId);

            var repository = Container.Resolve<IUserProvider>();

            var user = repository.GetUserByIdentifier(identifier);
            if (user == null)
                throw new UserNotExistException(identifier);

            // The comment is located through the recursive finder, so its id may be any comment
            // that finder reaches within the episode.
            var comment = Container.Resolve<ICommentRecursiveFinder>().Find(episode, commentId);
            if (comment == null)
                throw new CommentSeasonNotExistException(seriesId, seasonId, commentId.ToString());

            var seriesLiked = Container.Resolve<ISeriesLikedAdderProvider>(GetUserParameter(user)).GetSeries(series);
            var seasonLiked = Container.Resolve<ISeasonAdderProvider>().GetSeason(seriesLiked, season);
            var episodeLiked = Container.Resolve<IEpisodeAdderProvider>().GetEpisode(seasonLiked, episode);
            // This is the liker's own copy of the comment, under their episode entry, built
            // through the same chain of providers used in AddComment.
            var userComment = Container.Resolve<IItemLikedCommentAdderProvider>().GetComment(episodeLiked, comment);

            var builder = Container.Resolve<Updaters.Notes.IElementLikeBuilder>();

            builder.BuildLike(userComment, identifier, tolike);

            Container.Resolve<Users.IUserUpdater>().UpdateUser(user);

            builder.BuildLike(comment, identifier, tolike);

            Container.Resolve<ISeriesUpdater>(EntityUpdaterType.Normal.ToString()).Update(series);
        }
    }
}
