/*
 * Adds, removes, nests and likes comments on a critic attached to a series episode, keeping two
 * copies of each change in step: one in the series document and one in the user's own liked-series
 * tree. Every public method first walks series → season → episode → critic by id and throws as
 * soon as a level is missing. It then edits the series copy through an IElementCommentBuilder or
 * IElementLikeBuilder and saves it with the Normal series updater. Next it finds the matching node
 * in the user's tree and applies the same edit there. AddComment and Remove also record or drop an
 * activity entry for the commentator.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Containers;
using Common.Exceptions;
using Common.Factories;
using Common.Providers._Series;
using Common.Providers.Users;
using Common.SharedObject;
using Common.SharedObject.Conversations;
using Common.SharedObject.ESeries;
using Common.Updaters._Series;
using Common.Updaters.Activities.Critics;
using Common.Updaters.Notes;
using Common.Updaters.Movies;
using Common.Updaters.Users;
using Evrifen.Service.Utilities;
using Unity;

namespace Common.Core.Users.Critics.Comments
{
    /// <summary>
    /// All collaborators are resolved from the inherited Container on each call, so the handler
    /// holds no state of its own between calls.
    /// </summary>
    public class EpisodeCriticCommentHandler : CriticCommentHandler, IEpisodeCriticCommentHandler
    {
        /// <summary>
        /// Returns the new comment, which is the same object stored under both the series critic
        /// and the user's critic entry, so both copies share one Id.
        /// </summary>
        public LocalComment AddComment(string ownerCritic, string filmId, string seasonId, string episodeId, Guid criticId, string commentatorId, string comment)
        {
            // Both ids must pass Utility.IsObjectId; the exception message is just the parameter
            // name, and nothing has been read or written when it is thrown.
            if (!Utility.IsObjectId(ownerCritic))
            {
                throw new NotSupportedException("ownerCritic");
            }

            if (!Utility.IsObjectId(commentatorId))
            {
                throw new NotSupportedException("commentatorId");
            }

            // GetSeriesId takes filmId and returns the whole series, so a missing filmId fails
            // here before any season lookup.
            var provider = Container.Resolve<ISeriesProvider>();
            var series = provider.GetSeriesId(filmId);
            
            if (series == null)
            {
                throw new Exception($"series {filmId} does longer exist");
            }

            // A null Seasons list falls through to null via ?. and is reported as a missing
            // season; for example, seasons "s1" and "s2" with seasonId "s3" also end here.
            var season = series.Seasons?.FirstOrDefault(a => a.Id == seasonId);
            
            if (season == null)       
            {
                throw new Exception($"season with {seasonId} for {filmId} movie's does longer exist");
            }

            var episode = season.Episodes?.FirstOrDefault(a => a.Id == episodeId);
            if (episode == null)
            {
                throw new Exception($"episode {episodeId} for season {seasonId} for {filmId} movie's does longer exist");
            }

            // The commentator is checked before the critic is looked up, so an unknown user is
            // reported even when the critic id is also wrong.
            var userProvider = Container.Resolve<IUserProvider>();
            var user = userProvider.GetUserByIdentifier(commentatorId);
            if (user == null)
            {
                throw new Exception($"user with {commentatorId} does longer exist");
            }
            
            // The critic is matched by Guid inside the chosen episode only; the same criticId
            // under another episode does not match.
            var critic = episode.Critics?.FirstOrDefault(a => a.Id == criticId);
            if (critic == null)
            {
                throw new Exception($"critic {criticId} for movie {series.Id} does longer exist");
            }

            // Only the series adder receives GetUserParameter(user), which ties the chain to this
            // commentator; the season, episode and critic adders get their context from the object
            // passed to them.
            var seriesAdder = Container.Resolve<ISeriesLikedAdderProvider>(GetUserParameter(user));
            var seasonAdder = Container.Resolve<ISeasonAdderProvider>();
            var episodeAdder = Container.Resolve<IEpisodeAdderProvider>();
            var criticAdder = Container.Resolve<ICriticAdderProvider>();

            // Each step feeds its result into the next: series → season → episode → critic entry
            // in the user's tree, ending at the critic node that receives the comment.
            var seriesLiked = seriesAdder.GetSeries(series);
            var seasonLiked = seasonAdder.GetSeason(seriesLiked, season);
            var episodeLiked = episodeAdder.GetEpisode(seasonLiked, episode);
            var criticLiked = criticAdder.GetCritic(episodeLiked, criticId);
            var commentFactory = Container.Resolve<ICommentFactory>();

            // The factory builds the comment from the commentator id and text; its Id is later
            // passed to the activity updater.
            var commentObject = commentFactory.CreateComment(commentatorId, comment);
            
            var criticCommentBuilder = Container.Resolve<IElementCommentBuilder>();
            criticCommentBuilder.AddComment(criticLiked, commentObject);

            var userUpdater = Container.Resolve<IUserUpdater>();
            // The user is saved before the series copy is changed and saved, so a failure after
            // this line leaves the comment only in the user's tree.
            userUpdater.UpdateUser(user);

            var episodeCriticCommentBuilder = Container.Resolve<IElementCommentBuilder>();
            episodeCriticCommentBuilder.AddComment(critic, commentObject);
            
            // The updater is chosen by the string form of EntityUpdaterType.Normal as the
            // registration name.
            var seriesUpdater = Container.Resolve<ISeriesUpdater>(EntityUpdaterType.Normal.ToString());
            seriesUpdater.Update(series);
            
            // The activity records ownerCritic together with the ids of the film, critic, comment,
            // commentator, season and episode; ownerCritic is used only here and in the check at
            // the top.
            var activityUpdater = Container.Resolve<ICommentOnCritricEpisodeActivityUpdater>(GetUserParameter(user));
            activityUpdater.Add(filmId, ownerCritic, criticId, commentObject.Id, commentObject.Commentator, seasonId, episodeId);

            return commentObject;
        }

        /// <summary>
        /// Removes a top-level comment from the critic, then from the commentator's copy, then the
        /// commentator's activity entry; a missing series, season, episode or critic throws, but a
        /// missing comment does not.
        /// </summary>
        public void Remove(Guid id, string filmId, string seasonId, string episodeid, Guid criticId)
        {
            var seriesProvider = Container.Resolve<ISeriesProvider>();
            var series = seriesProvider.GetSeriesId(filmId);

            if (series == null)
            {
                throw new Exception($"series with {filmId} dose longer exist");
            }

            var season = series.Seasons?.FirstOrDefault(a => a.Id == seasonId);
            
            if (season == null)       
            {
                throw new Exception($"season with {seasonId} for {filmId} movie's does longer exist");
            }

            var episode = season.Episodes?.FirstOrDefault(a => a.Id == episodeid);
            
            if (episode == null)
            {
                throw new Exception($"episode {episodeid} for season {seasonId} for {filmId} movie's does longer exist");
            }

            var critic = episode.Critics?.FirstOrDefault(a => a.Id == criticId);
            if (critic == null)
            {
                throw new Exception($"critic {criticId} for movie {series.Id} does longer exist");
            }

            // Only the critic's direct Comments are searched, so the id of a nested reply is
            // treated as not found.
            var comment = critic.Comments?.FirstOrDefault(a => a.Id == id);
            if (comment == null)
            {
                // An unknown comment id returns without writing anything, so calling Remove twice
                // with the same id is harmless.
                return;
            }

            var criticCommentBuilder = Container.Resolve<IElementCommentBuilder>();
            // The series copy is changed and saved before the user is even looked up, so it is
            // removed even if the commentator no longer exists.
            criticCommentBuilder.RemoveComment(critic, id);

            var seriesUpdater = Container.Resolve<ISeriesUpdater>(EntityUpdaterType.Normal.ToString());
            seriesUpdater.Update(series);
            
            var userProvider = Container.Resolve<IUserProvider>();
            // The user is the comment's author, read from the stored comment, not whoever asked
            // for the removal.
            var user = userProvider.GetUserByIdentifier(comment.Commentator);

            // This walk only reads the user's tree with ?. at each level and creates nothing,
            // unlike the adder chain in the other methods; any missing level yields null.
            var seriesLiked = user?.Series.Elements.FirstOrDefault(a => a.Series.Id == series.Id);
            var seasonLiked = seriesLiked?.SeasonLikeds?.FirstOrDefault(a => a.Season?.Id == seasonId);
            var episodeLiked = seasonLiked?.EpisodeLikeds?.FirstOrDefault(a => a.Episode?.Id == episodeid);

            var criticLiked = episodeLiked?.Critics?.FirstOrDefault(a => a.Id == criticId);
            // The user is saved only when a matching critic entry exists; a non-null criticLiked
            // implies user is non-null.
            if (criticLiked != null)
            {
                criticCommentBuilder.RemoveComment(criticLiked, id);

                var userUpdater = Container.Resolve<IUserUpdater>();
                userUpdater.UpdateUser(user);
            }

            // Without a user there is no parameter for the activity updater, so the activity step
            // is skipped.
            if (user == null)
            {
                return;
            }

            // The activity updater here is resolved from UnityContainerCommon.GetContainer()
            // rather than from the inherited Container.
            var container = UnityContainerCommon.GetContainer();

            var activityUpdater = container.Resolve<ICommentOnCritricEpisodeActivityUpdater>(GetUserParameter(user));
            activityUpdater.Remove(id);
        }

        /// <summary>
        /// Adds a reply under any comment of the critic at any depth; unlike AddComment it throws
        /// typed not-exist exceptions and records no activity.
        /// </summary>
        public LocalComment AddCommentToComment(string filmId, string seasonId, string episodeId, Guid criticId, Guid commentParentId, string commentator, string comment)
        {
            if (!Utility.IsObjectId(commentator))
            {
                throw new NotSupportedException("commentator");
            }

            var seriesProvider = Container.Resolve<ISeriesProvider>();

            var series = seriesProvider.GetSeriesId(filmId);
            
            if (series == null)
            {
                throw new SeriesNotExistException(filmId);
            }

            var season = series.Seasons?.FirstOrDefault(a => a.Id == seasonId);
            
            if (season == null)
            {
                throw new SeasonNotExistException(filmId, seasonId);
            }

            var episode = season.Episodes?.FirstOrDefault(a => a.Id == episodeId);
            
            if (episode == null)
            {
                throw new EpisodeNotExistException(filmId, seasonId, episodeId);
            }

            var critic = episode.Critics?.FirstOrDefault(a => a.Id == criticId);
            if (critic == null)
            {
                throw new SeriesCriticNotExistException(criticId.ToString(), filmId);
            }

            var userProvider = Container.Resolve<IUserProvider>();
            var user = userProvider.GetUserByIdentifier(commentator);
            if (user == null)
            {
                throw new UserNotExistException(commentator);
            }

            var commentFactory = Container.Resolve<ICommentFactory>();
            var newComment = commentFactory.CreateComment(commentator, comment);

            var commentBuilder = Container.Resolve<IElementCommentBuilder>();
            // The recursive finder searches the critic's whole comment tree for commentParentId,
            // so replies to replies can be targeted.
            var parentComment = Container.Resolve<ICommentRecursiveFinder>().Find(critic, commentParentId);
            if (parentComment == null)
            {
                throw new CommentSeriesCriticNotExistException(criticId.ToString(), filmId, commentParentId.ToString());
            }
            
            // The reply is attached under the parent in the series copy only; the user's copy
            // below stores it directly under the critic entry, not under a parent.
            commentBuilder.AddComment(parentComment, newComment);

            var seriesUpdater = Container.Resolve<ISeriesUpdater>(EntityUpdaterType.Normal.ToString());
            // Here the series is saved before the user, the reverse of the order in AddComment.
            seriesUpdater.Update(series);

            var seriesLikedAdder = Container.Resolve<ISeriesLikedAdderProvider>(GetUserParameter(user));
            var seasonLikedAdder = Container.Resolve<ISeasonAdderProvider>();
            var episodeLikedAdder = Container.Resolve<IEpisodeAdderProvider>();

            var criticLikedAdder = Container.Resolve<ICriticAdderProvider>();

            var seriesLiked = seriesLikedAdder.GetSeries(series);
            var seasonLiked = seasonLikedAdder.GetSeason(seriesLiked, season);
            var episodeLiked = episodeLikedAdder.GetEpisode(seasonLiked, episode);
            var criticLiked = criticLikedAdder.GetCritic(episodeLiked, criticId);
            
            var episodeCriticCommentBuilder = Container.Resolve<IElementCommentBuilder>();
            // The same newComment instance goes into the user's critic entry, so its Id matches
            // the one in the series tree.
            episodeCriticCommentBuilder.AddComment(criticLiked, newComment);

            var userUpdater = Container.Resolve<IUserUpdater>();
            userUpdater.UpdateUser(user);

            return newComment;
        }

        /// <summary>
        /// Removes a direct child commentId from a parent found anywhere in the critic's tree, then
        /// removes the same id from the author's critic entry.
        /// </summary>
        public void RemoveCommentFromComment(Guid commentId, Guid commentParentId, string entityId, string seasonId, string episodeId, Guid criticId)
        {
            var seriesProvider = Container.Resolve<ISeriesProvider>();

            var series = seriesProvider.GetSeriesId(entityId);
            
            if (series == null)
            {
                throw new SeriesNotExistException(entityId);
            }

            var season = series.Seasons?.FirstOrDefault(a => a.Id == seasonId);
            
            if (season == null)
            {
                throw new SeasonNotExistException(entityId, seasonId);
            }

            var episode = season.Episodes?.FirstOrDefault(a => a.Id == episodeId);
            
            if (episode == null)
            {
                throw new EpisodeNotExistException(entityId, seasonId, episodeId);
            }

            var critic = episode.Critics?.FirstOrDefault(a => a.Id == criticId);
            if (critic == null)
            {
                throw new SeriesCriticNotExistException(criticId.ToString(), entityId);
            }

            var recursiveCommentFinder = Container.Resolve<ICommentRecursiveFinder>();
            var parentComment = recursiveCommentFinder.Find(critic, commentParentId);
            if (parentComment == null)
            {
                throw new CommentSeriesCriticNotExistException(criticId.ToString(), entityId, commentParentId.ToString());
            }

            // The child must be a direct reply of the parent; a deeper descendant with this id is
            // not found and causes the plain Exception below.
            var comment = parentComment.Comments.FirstOrDefault(a => a.Id == commentId);
            if (comment == null)
            {
                throw new Exception($"comment with {commentParentId} does longer contain comment with {commentId}");
            }

            var recursiveCommentBuilder = Container.Resolve<IElementCommentBuilder>();
            var userProvider = Container.Resolve<IUserProvider>();

            // The series copy is changed and saved before the author is checked, so the series
            // change is already stored if the user check below throws.
            recursiveCommentBuilder.RemoveComment(parentComment, commentId);

            var seriesUpdater = Container.Resolve<ISeriesUpdater>(EntityUpdaterType.Normal.ToString());
            seriesUpdater.Update(series);
            
            // The author is taken from the removed comment, mirroring how AddCommentToComment
            // stored the reply on the author's side.
            var user = userProvider.GetUserByIdentifier(comment.Commentator);
            if (user == null)
            {
                throw new Exception($"user with {comment.Commentator} does longer exist");
            }

            var seriesLikedAdder = Container.Resolve<ISeriesLikedAdderProvider>(GetUserParameter(user));
            var seasonLikedAdder = Container.Resolve<ISeasonAdderProvider>();
            var episodeLikedAdder = Container.Resolve<IEpisodeAdderProvider>();
            var criticLikedAdder = Container.Resolve<ICriticAdderProvider>();

            var seriesLiked = seriesLikedAdder.GetSeries(series);
            var seasonLiked = seasonLikedAdder.GetSeason(seriesLiked, season);
            var episodeLiked = episodeLikedAdder.GetEpisode(seasonLiked, episode);
            var criticLiked = criticLikedAdder.GetCritic(episodeLiked, criticId);
            
            // The id is removed from the user's critic entry itself, matching where
            // AddCommentToComment placed the reply.
            recursiveCommentBuilder.RemoveComment(criticLiked, commentId);

            var userUpdater = Container.Resolve<IUserUpdater>();
            userUpdater.UpdateUser(user);
        }

        /// <summary>
        /// Applies the same like change by liker to the comment in the series tree and to its
        /// counterpart in the liker's own tree; tolike is passed unchanged to both BuildLike calls.
        /// </summary>
        public void LikeComment(string liker, string filmId, string seasonId, string episodeId, Guid criticId, Guid commentId, bool tolike)
        {
            if (!Utility.IsObjectId(liker))
            {
                throw new NotSupportedException("liker");
            }

            var seriesProvider = Container.Resolve<ISeriesProvider>();

            var series = seriesProvider.GetSeriesId(filmId);
            
            if (series == null)
            {
                throw new SeriesNotExistException(filmId);
            }

            var season = series.Seasons?.FirstOrDefault(a => a.Id == seasonId);
            
            if (season == null)
            {
                throw new SeasonNotExistException(filmId, seasonId);
            }

            var episode = season.Episodes?.FirstOrDefault(a => a.Id == episodeId);
            
            if (episode == null)
            {
                throw new EpisodeNotExistException(filmId, seasonId, episodeId);
            }

            var critic = episode.Critics?.FirstOrDefault(a => a.Id == criticId);
            if (critic == null)
            {
                throw new SeriesCriticNotExistException(criticId.ToString(), filmId);
            }

            var userProvider = Container.Resolve<IUserProvider>();
            var user = userProvider.GetUserByIdentifier(liker);
            if (user == null)
            {
                throw new UserNotExistException(liker);
            }

            var criticCommentFinder = Container.Resolve<ICommentRecursiveFinder>();
            // The finder searches the critic's whole comment tree, so nested replies can be liked
            // as well as top-level comments.
            var criticComment = criticCommentFinder.Find(critic, commentId);
            if (criticComment == null)
            {
                throw new CommentSeriesNotExistException(filmId, commentId.ToString());
            }

            var likeBuilder = Container.Resolve<IElementLikeBuilder>();
            // The comment in the series tree is changed and saved first; the user's tree is
            // updated only afterwards.
            likeBuilder.BuildLike(criticComment, liker, tolike);

            var seriesUpdater = Container.Resolve<ISeriesUpdater>(EntityUpdaterType.Normal.ToString());
            seriesUpdater.Update(series);
            
            var seriesLikedAdder = Container.Resolve<ISeriesLikedAdderProvider>(GetUserParameter(user));
            var seasonLikedAdder = Container.Resolve<ISeasonAdderProvider>();
            var episodeLikedAdder = Container.Resolve<IEpisodeAdderProvider>();
            var criticLikedAdder = Container.Resolve<ICriticAdderProvider>();
            // This fifth adder takes the chain one level further, from the critic entry down to a
            // comment entry.
            var commentLikedAdder = Container.Resolve<IItemLikedCommentAdderProvider>();

            var seriesLiked = seriesLikedAdder.GetSeries(series);
            var seasonLiked = seasonLikedAdder.GetSeason(seriesLiked, season);
            var episodeLiked = episodeLikedAdder.GetEpisode(seasonLiked, episode);
            var criticLiked = criticLikedAdder.GetCritic(episodeLiked, criticId);
            // The user-side comment entry is obtained from the liker's critic entry and the series
            // comment, so the liker's tree, not the author's, receives the like.
            var criticCommentLiked = commentLikedAdder.GetComment(criticLiked, criticComment);
            
            // The same liker and flag as the series-side call, so both copies take the same like
            // or unlike.
            likeBuilder.BuildLike(criticCommentLiked, liker, tolike);

            var userUpdater = Container.Resolve<IUserUpdater>();
            userUpdater.UpdateUser(user);
        }
    }
}
