/*
 * Adds, removes and likes comments on a season of a series, and keeps two copies in step: the
 * comment tree on the shared season, and the matching season entry in the commenting user's own
 * liked-series list. Each method finds the series by id, then the season in its Seasons list, and
 * resolves every collaborator from the Unity container. Changes to the season are saved through
 * the normal series updater, and changes to the user's copy through the user updater. Adding or
 * removing a top-level comment also adds or removes an entry in the user's season-comment
 * activity, while replies are located at any depth of the season's comment tree through the
 * recursive finder.
 */
using System;
using System.Linq;
using Common.Core.Users.Critics;
using Common.Exceptions;
using Common.Factories;
using Common.Providers._Series;
using Common.Providers.Users;
using Common.SharedObject;
using Common.SharedObject.Conversations;
using Common.Updaters.Activities;
using Common.Updaters.Movies;
using Common.Updaters.Notes;
using Common.Updaters.Users;
using Evrifen.Service.Utilities;
using Unity;

namespace Common.Updaters._Series.Seasons
{
    public class SeasonCommentHandler : ItemCommentHandler, ISeasonCommentHandler
    {
        /// <summary>
        /// The commentator id format is checked before any lookup, then the series, season and user
        /// must all exist or the method throws. The same new comment object is attached to both the
        /// season and the user's season entry, so both copies carry the same id, and that id is
        /// what the activity entry records.
        /// </summary>
        public LocalComment AddComment(string entityId, string seasonId, string commentator, string comment)
        {
            if (!commentator.IsObjectId())
                throw new NotSupportedException("commentator");
            var series = Container.Resolve<ISeriesProvider>().GetSeriesId(entityId);
            if (series == null)
                throw new Exception($"series with {entityId} does longer exist");
            var season = series.Seasons?.FirstOrDefault(a => a.Id == seasonId);
            if (season == null)
                throw new Exception($"season with {seasonId} for {entityId} movie's does longer exist");
            var user = Container.Resolve<IUserProvider>().GetUserByIdentifier(commentator);
            if (user == null)
                throw new Exception($"user with {commentator} does longer exist");
            var seriesLiked = Container.Resolve<ISeriesLikedAdderProvider>(GetUserParameter(user)).GetSeries(series);
            var seasonLiked = Container.Resolve<ISeasonAdderProvider>().GetSeason(seriesLiked, season);
            var newComment = Container.Resolve<ICommentFactory>().CreateComment(commentator, comment);
            var elementCommentBuilder = Container.Resolve<IElementCommentBuilder>();
            elementCommentBuilder.AddComment(season, newComment);
            elementCommentBuilder.AddComment(seasonLiked, newComment);
            // The user is saved before the series, and the activity entry is written last, after
            // both copies hold the comment.
            Container.Resolve<IUserUpdater>().UpdateUser(user);
            Container.Resolve<ISeriesUpdater>(EntityUpdaterType.Normal.ToString()).Update(series);
            Container.Resolve<ICommentOnSeasonActivityUpdater>(GetUserParameter(user)).Add(newComment.Id, entityId, seasonId, newComment.Commentator);
            return newComment;
        }



        /// <summary>
        /// Removes a top-level comment from the season and from its author's season entry. A
        /// comment id that is not directly in the season's Comments list is ignored without error,
        /// and nested replies are not searched here.
        /// </summary>
        public void Remove(Guid id, string entityId, string seasonId)
        {
            var series = Container.Resolve<ISeriesProvider>().GetSeriesId(entityId);
            if (series == null)
                throw new Exception($"movie with {entityId} dose longer exist");
            var season = series.Seasons?.FirstOrDefault(a => a.Id == seasonId);       
            if (season == null)
                throw new Exception($"season with {seasonId} for {entityId} movie's does longer exist");
            var comment = season.Comments?.FirstOrDefault(a => a.Id == id);
            if (comment == null)
                return;
            var elementCommentBuilder = Container.Resolve<IElementCommentBuilder>();
            // The owner is taken from the comment's Commentator, not from a caller argument. If
            // that user is gone, or has no entry for this series or season, only the season copy
            // is removed.
            var user = Container.Resolve<IUserProvider>().GetUserByIdentifier(comment.Commentator);
            var seriesLiked = user?.Series.Elements.FirstOrDefault(a => a.Series?.Id == entityId);
            if (seriesLiked != null)
            {
                var seasonLiked = seriesLiked.SeasonLikeds?.FirstOrDefault(a => a.Season?.Id == seasonId);
                if (seasonLiked != null)
                {
                    elementCommentBuilder.RemoveComment(seasonLiked, id);
                }
                // The user is saved whenever the series entry exists, even if no season entry
                // matched.
                Container.Resolve<IUserUpdater>().UpdateUser(user);
            }
            elementCommentBuilder.RemoveComment(season, id);
            Container.Resolve<ISeriesUpdater>(EntityUpdaterType.Normal.ToString()).Update(series);
            // Without a user there is no parameter for resolving the activity updater, so the
            // method stops once the series is saved.
            if (user == null)
                return;
            Container.Resolve<ICommentOnSeasonActivityUpdater>(GetUserParameter(user)).Remove(comment.Id);
        }

        /// <summary>
        /// Adds a reply under an existing comment. The parent is searched for recursively in the
        /// season tree, so a reply can attach at any depth, and a missing parent throws
        /// CommentSeasonNotExistException.
        /// </summary>
        public LocalComment AddCommentToComment(string entityId, string seasonId, Guid commentParentId, string commentator, string comment)
        {
            if (!commentator.IsObjectId())
                throw new NotSupportedException("commentator");
            var series = Container.Resolve<ISeriesProvider>().GetSeriesId(entityId);
            if (series == null)
                throw new Exception($"movie with {entityId} does longer exist");
            var season = series.Seasons?.FirstOrDefault(a => a.Id == seasonId);
            if (season == null)
                throw new Exception($"season with {seasonId} for {entityId} movie's does longer exist");
            var elementCommentBuilder = Container.Resolve<IElementCommentBuilder>();
            var userProvider = Container.Resolve<IUserProvider>();
            var newComment = Container.Resolve<ICommentFactory>().CreateComment(commentator, comment);
            var commentParent = Container.Resolve<ICommentRecursiveFinder>().Find(season, commentParentId);
            if(commentParent == null)
                throw new CommentSeasonNotExistException(entityId, seasonId, commentParentId.ToString());
            elementCommentBuilder.AddComment(commentParent, newComment);
            // The reply is attached and the series saved before the user lookup.
            Container.Resolve<ISeriesUpdater>(EntityUpdaterType.Normal.ToString()).Update(series);
            var user = userProvider.GetUserByIdentifier(commentator);
            if (user == null)
            {
                throw new Exception($"user with {commentator} does longer exist");
            }
            var seriesLiked = Container.Resolve<ISeriesLikedAdderProvider>(GetUserParameter(user)).GetSeries(series);
            var seasonLikeOnParent = Container.Resolve<ISeasonAdderProvider>().GetSeason(seriesLiked, season);
           // GetComment maps the season's parent comment to the matching comment in the user's
           // season entry. When it returns null, the reply exists only in the season tree, the
           // user is not saved and no activity is written.
           var originalParent =  Container.Resolve<IItemLikedCommentAdderProvider>().GetComment(seasonLikeOnParent, commentParent);
            if (originalParent == null)
                return newComment;
            elementCommentBuilder.AddComment(originalParent, newComment);
            Container.Resolve<IUserUpdater>().UpdateUser(user);
            return newComment;
        }

        /// <summary>
        /// Removes a reply from its parent. Only the direct children of the located parent are
        /// checked for commentId, and a missing child throws, whereas Remove returns quietly in
        /// that case.
        /// </summary>
        public void RemoveCommentFromComment(Guid commentId, Guid commentParentId, string entityId, string seasonId)
        {
            var series = Container.Resolve<ISeriesProvider>().GetSeriesId(entityId);
            if (series == null)
                throw new SeriesNotExistException(entityId);
            var season = series.Seasons?.FirstOrDefault(a => a.Id == seasonId);
            if (season == null)
                throw new SeasonNotExistException(entityId, seasonId);
            var commentParent = Container.Resolve<ICommentRecursiveFinder>().Find(season, commentParentId);
            if (commentParent == null)
                throw new CommentSeasonNotExistException(entityId, seasonId, commentParentId.ToString());
            var comment = commentParent.Comments.FirstOrDefault(a => commentId == a.Id);
            if (comment == null)
                throw new Exception($"comment with {commentParentId} does longer contain comment with {commentId}");
            var elementCommentBuilder = Container.Resolve<IElementCommentBuilder>();
            var userProvider = Container.Resolve<IUserProvider>();
            elementCommentBuilder.RemoveComment(commentParent, commentId);
            Container.Resolve<ISeriesUpdater>(EntityUpdaterType.Normal.ToString()).Update(series);
            // The copy that gets updated belongs to the reply's author, not to whoever asked for
            // the removal.
            UserConversations user = userProvider.GetUserByIdentifier(comment.Commentator);
            if (user == null)
            {
                throw new Exception($"user with {comment.Commentator} does longer exist");
            }
            var seasonLiked = Container.Resolve<ISeriesLikedAdderProvider>(GetUserParameter(user)).GetSeries(series).SeasonLikeds?.FirstOrDefault(a => a.Season?.Id == seasonId);
            // In the user's copy, only the season entry's top-level Comments are searched for the
            // parent. A reply under a deeper parent is therefore removed from the season tree
            // alone, and the user is not saved.
            var originalParent = seasonLiked?.Comments.FirstOrDefault(a => a.Id == commentParentId);
            if (originalParent == null)
            {
                return;
            }
            elementCommentBuilder.RemoveComment(originalParent, commentId);
            Container.Resolve<IUserUpdater>().UpdateUser(user);
        }

        /// <summary>
        /// tolike is passed unchanged to BuildLike, so this one method both adds and withdraws a
        /// like. The comment is found at any depth of the season tree, and its counterpart is
        /// fetched from the liker's own season entry, not the author's. The like is applied to that
        /// counterpart first and the user saved, then it is applied to the season's comment and the
        /// series saved. No activity entry is written.
        /// </summary>
        public void LikeComment(string identifier, string seriesId, string seasonId, Guid commentId, bool tolike)
        {
            if (!identifier.IsObjectId())
                throw new NotSupportedException("identifier");
            var series = Container.Resolve<ISeriesProvider>().GetSeriesId(seriesId);
            if (series == null)
                throw new SeriesNotExistException(seriesId);
            var season = series.Seasons?.FirstOrDefault(a => a.Id == seasonId);
            if (season == null)
                throw new SeasonNotExistException(seriesId, seasonId);
            var user = Container.Resolve<IUserProvider>().GetUserByIdentifier(identifier);
            if (user == null)
                throw new UserNotExistException(identifier);
            var comment = Container.Resolve<ICommentRecursiveFinder>().Find(season, commentId);
            if (comment == null)
                throw new CommentSeasonNotExistException(seriesId, seasonId, commentId.ToString());
            var seriesLiked = Container.Resolve<ISeriesLikedAdderProvider>(GetUserParameter(user)).GetSeries(series);
            var seasonLiked = Container.Resolve<ISeasonAdderProvider>().GetSeason(seriesLiked, season);
           var itemLiked = Container.Resolve<IItemLikedCommentAdderProvider>().GetComment(seasonLiked, comment);
            var elementLikeBuilder = Container.Resolve<IElementLikeBuilder>();
            elementLikeBuilder.BuildLike(itemLiked, identifier, tolike);
            Container.Resolve<IUserUpdater>().UpdateUser(user);
            elementLikeBuilder.BuildLike(comment, identifier, tolike);
            Container.Resolve<ISeriesUpdater>(EntityUpdaterType.Normal.ToString()).Update(series);

        }
    }
}
