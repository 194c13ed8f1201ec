/*
 * Adds, removes and likes comments on a critic attached to one season of a series, and keeps two
 * copies of each change: one on the critic stored inside the series, and one on the matching
 * critic entry in the acting user's own liked-series record. Each method resolves its
 * collaborators from the inherited Container and looks up the series, then the season, then the
 * critic by id. If any of them is missing it throws. It then changes the series copy and saves it
 * through the "Normal" series updater. After that it gets the user's series, season and critic
 * chain from the adder providers, changes that copy and saves the user. Adding a top-level comment
 * also records an activity, and removing one deletes that activity.
 */
using System;
using System.Linq;
using Common.Exceptions;
using Common.Factories;
using Common.Providers._Series;
using Common.Providers.Users;
using Common.SharedObject;
using Common.SharedObject.Conversations;
using Common.Updaters._Series;
using Common.Updaters.Activities.Critics;
using Common.Updaters.Movies;
using Common.Updaters.Notes;
using Common.Updaters.Users;
using Evrifen.Service.Utilities;
using Unity;

namespace Common.Core.Users.Critics.Comments
{
    public class SeasonCriticCommentHandler : CriticCommentHandler, ISeasonCriticCommentHandler
    {
        /// <summary>
        /// Both id checks run before any lookup, so a malformed ownerCritic or commentatorId fails
        /// with NotSupportedException without touching storage. The single LocalComment instance is
        /// added to the user's critic and to the series critic, so both copies and the activity
        /// share the same comment Id.
        /// </summary>
        public LocalComment AddComment(string ownerCritic, string filmId, string seasonId, Guid criticId, string commentatorId, string comment)
        {
            if (!Utility.IsObjectId(ownerCritic))
                throw new NotSupportedException("ownerCritic");
            if (!Utility.IsObjectId(commentatorId))
                throw new NotSupportedException("commentatorId");
            var seriesProvider = Container.Resolve<ISeriesProvider>();
            var seasonLikedAdder = Container.Resolve<ISeasonAdderProvider>();
            var commentFactory = Container.Resolve<ICommentFactory>();
            var commentAdder = Container.Resolve<IElementCommentBuilder>();
            var userProvider = Container.Resolve<IUserProvider>();
            var userUpdater = Container.Resolve<IUserUpdater>();
            // The series updater is resolved by its named registration, the string form of
            // EntityUpdaterType.Normal; every method here uses this registration.
            var seriesUpdater = Container.Resolve<ISeriesUpdater>(EntityUpdaterType.Normal.ToString());
            var series = seriesProvider.GetSeriesId(filmId);

            if (series == null)
                throw new Exception(string.Format("series {0} does longer exist", filmId));
            var season = series.Seasons?.FirstOrDefault(a => a.Id == seasonId);
            if (season == null)
                throw new Exception(string.Format("season with {0} for {1} movie's does longer exist", seasonId, filmId));
            var commentator = userProvider.GetUserByIdentifier(commentatorId);
            if (commentator == null)
                throw new Exception(string.Format("user with {0} does longer exist", commentatorId));
            var critic = season.Critics?.FirstOrDefault(a => a.Id == criticId);

            if (critic == null)
                throw new Exception(string.Format("critic {0} for movie {1} does longer exist", criticId, series.Id));
            // This provider is resolved with a parameter built from the commentator, so the liked
            // series, season and critic chain it returns belongs to that user rather than to the
            // critic's owner.
            var seriesAdder = Container.Resolve<ISeriesLikedAdderProvider>(GetUserParameter(commentator));
            var seriesLiked = seriesAdder.GetSeries(series);
            var seasonLiked = seasonLikedAdder.GetSeason(seriesLiked, season);
            var criticAdder = Container.Resolve<ICriticAdderProvider>();
            var criticLiked = criticAdder.GetCritic(seasonLiked, criticId);
            var localComment = commentFactory.CreateComment(commentatorId, comment);
            commentAdder.AddComment(criticLiked, localComment);
            // The user is saved before the series. If the series update below throws, the user's
            // copy already holds the comment.
            userUpdater.UpdateUser(commentator);
            // critics comments
            commentAdder.AddComment(critic, localComment);
            seriesUpdater.Update(series);

            // The activity is written last and carries ownerCritic alongside the commentator. If
            // anything earlier throws, no activity is recorded.
            var commentOnCriticActivityUpdater = Container.Resolve<ICommentOnCritricSeasonActivityUpdater>(GetUserParameter(commentator));
            commentOnCriticActivityUpdater.Add(filmId, ownerCritic, criticId, localComment.Id, localComment.Commentator, seasonId);
            return localComment;
        }


        /// <summary>
        /// Missing series, season or critic throws, but a comment id that is not found returns
        /// quietly. The commentator is read from the stored comment, not passed in.
        /// </summary>
        public void Remove(Guid id, string filmId, string seasonId, Guid criticId)
        {
            var series = Container.Resolve<ISeriesProvider>().GetSeriesId(filmId);

            if (series == null)
                throw new Exception(string.Format("series with {0} dose longer exist", filmId));
            var season = series.Seasons?.FirstOrDefault(a => a.Id == seasonId);
            if (season == null)
                throw new Exception(string.Format("season with {0} for {1} movie's does longer exist", seasonId, filmId));
            var critic = season.Critics?.FirstOrDefault(a => a.Id == criticId);

            if (critic == null)
                throw new Exception(string.Format("critic {0} for movie {1} does longer exist", criticId, series.Id));
            //comments
            var criticComment = critic.Comments?.FirstOrDefault(a => a.Id == id);

            if (criticComment == null)
                return;
            var commentBuilder = Container.Resolve<IElementCommentBuilder>();
            var seriesUpdater = Container.Resolve<ISeriesUpdater>(EntityUpdaterType.Normal.ToString());
            commentBuilder.RemoveComment(critic, id);
            seriesUpdater.Update(series);
            var userProvider = Container.Resolve<IUserProvider>();
            // The owner is taken from the stored comment, so the user copy and the activity that
            // get cleaned up are those of whoever wrote it.
            var commentator = userProvider.GetUserByIdentifier(criticComment.Commentator);

            // The user's chain is read directly instead of through the adder providers. If the
            // user has no matching series, season or critic entry, the user copy is left alone and
            // the user is not saved.
            var seasonLiked =
                commentator?.Series.Elements.FirstOrDefault(a => a.Series.Id == series.Id)?
                    .SeasonLikeds?.FirstOrDefault(a => a.Season?.Id == seasonId);
            var userCritic = seasonLiked?.Critics?.FirstOrDefault(a => a.Id == criticId);
            if (userCritic != null)
            {
                commentBuilder.RemoveComment(userCritic, id);
                var userUpdater = Container.Resolve<IUserUpdater>();
                userUpdater.UpdateUser(commentator);
            }
            // The activity updater comes from the container returned by
            // UnityContainerCommon.GetContainer() rather than from the inherited Container.
            var container = Containers.UnityContainerCommon.GetContainer();
            // A commentator who no longer exists leaves the activity in place, but the series copy
            // has already been removed and saved by this point.
            if (commentator == null)
                return;
            var commentOnCriticActivityUpdater = container.Resolve<ICommentOnCritricSeasonActivityUpdater>(GetUserParameter(commentator));
            commentOnCriticActivityUpdater.Remove(id);
        }

        /// <summary>
        /// The parent is found with the recursive finder, so a reply can hang under a comment at
        /// any depth. Unlike AddComment, no activity is recorded.
        /// </summary>
        public LocalComment AddCommentToComment(string filmId, string seasonId, Guid criticId, Guid commentParentId, string commentator, string comment)
        {
            if (!Utility.IsObjectId(commentator))
                throw new NotSupportedException("commentator");
            var seriesProvider = Container.Resolve<ISeriesProvider>();
            var series = seriesProvider.GetSeriesId(filmId);

            if (series == null)
                throw new SeriesNotExistException(filmId);
            var season = series.Seasons?.FirstOrDefault(a => a.Id == seasonId);
            if (season == null)
                throw new SeasonNotExistException(filmId, seasonId);
            var critic = season.Critics?.FirstOrDefault(a => a.Id == criticId);

            if (critic == null)
                throw new SeriesCriticNotExistException(criticId.ToString(), filmId);
            var userProvider = Container.Resolve<IUserProvider>();
            var commentUser = userProvider.GetUserByIdentifier(commentator);

            if (commentUser == null)
                throw new UserNotExistException(commentator);
            var commentFactory = Container.Resolve<ICommentFactory>();
            var newComment = commentFactory.CreateComment(commentator, comment);
            var commentBuilder = Container.Resolve<IElementCommentBuilder>();
            var commentFinder = Container.Resolve<ICommentRecursiveFinder>();
            var commentParent = commentFinder.Find(critic, commentParentId);

            if (commentParent == null)
                throw new CommentSeriesCriticNotExistException(criticId.ToString(), filmId, commentParentId.ToString());
            // In the series copy the reply is attached under its parent comment.
            commentBuilder.AddComment(commentParent, newComment);
            var seriesUpdater = Container.Resolve<ISeriesUpdater>(EntityUpdaterType.Normal.ToString());
            seriesUpdater.Update(series);
            var seriesLikedAdder = Container.Resolve<ISeriesLikedAdderProvider>(GetUserParameter(commentUser));
            var seasonLikedAdder = Container.Resolve<ISeasonAdderProvider>();
            var criticLikedAdder = Container.Resolve<ICriticAdderProvider>();
            var seriesLiked = seriesLikedAdder.GetSeries(series);
            var seasonLiked = seasonLikedAdder.GetSeason(seriesLiked, season);
            var criticLiked = criticLikedAdder.GetCritic(seasonLiked, criticId);
            // In the user's copy the reply is added directly to the critic's comment list, not
            // under a parent. RemoveCommentFromComment removes it from that same level.
            commentBuilder.AddComment(criticLiked, newComment);
            var userUpdater = Container.Resolve<IUserUpdater>();
            userUpdater.UpdateUser(commentUser);
            return newComment;
        }

        /// <summary>
        /// The parent is found at any depth, but the target must be one of its direct children. Ids
        /// are not format-checked here, unlike in the add methods.
        /// </summary>
        public void RemoveCommentFromComment(Guid commentId, Guid commentParentId, string entityId, string seasonId, Guid criticId)
        {
            var seriesProvider = Container.Resolve<ISeriesProvider>();
            var series = seriesProvider.GetSeriesId(entityId);

            if (series == null)
                throw new SeriesNotExistException(entityId);
            var season = series.Seasons?.FirstOrDefault(a => a.Id == seasonId);
            if (season == null)
                throw new SeasonNotExistException(entityId, seasonId);
            var critic = season.Critics?.FirstOrDefault(a => a.Id == criticId);

            if (critic == null)
                throw new SeriesCriticNotExistException(criticId.ToString(), entityId);
            var commentFinder = Container.Resolve<ICommentRecursiveFinder>();
            var commentParent = commentFinder.Find(critic, commentParentId);

            if (commentParent == null)
                throw new CommentSeriesCriticNotExistException(criticId.ToString(), entityId, commentParentId.ToString());
            // Only the parent's immediate Comments are searched, so a deeper descendant with this
            // id is reported as not contained.
            var comment = commentParent.Comments.FirstOrDefault(a => a.Id == commentId);

            if (comment == null)
                throw new Exception(string.Format("comment with {0} does longer contain comment with {1}", commentParentId,
                    commentId));
            var seriesCommentBuilder = Container.Resolve<IElementCommentBuilder>();
            var userProvider = Container.Resolve<IUserProvider>();
            seriesCommentBuilder.RemoveComment(commentParent, commentId);
            var seriesUpdater = Container.Resolve<ISeriesUpdater>(EntityUpdaterType.Normal.ToString());
            seriesUpdater.Update(series);
            var commentator = userProvider.GetUserByIdentifier(comment.Commentator);

            // This throw happens after the series copy has already been updated and saved, so the
            // reply is gone from the series but the user's copy keeps it.
            if (commentator == null)
                throw new Exception(string.Format("user with {0} does longer exist", comment.Commentator));
            var seriesLikedAdder = Container.Resolve<ISeriesLikedAdderProvider>(GetUserParameter(commentator));
            var seasonLikedAdder = Container.Resolve<ISeasonAdderProvider>();
            var criticLikedAdder = Container.Resolve<ICriticAdderProvider>();
            var seriesLiked = seriesLikedAdder.GetSeries(series);
            var seasonLiked = seasonLikedAdder.GetSeason(seriesLiked, season);
            var criticLiked = criticLikedAdder.GetCritic(seasonLiked, criticId);
            // Removal targets the user critic's own comment list, matching where
            // AddCommentToComment placed the reply.
            seriesCommentBuilder.RemoveComment(criticLiked, commentId);
            var userUpdater = Container.Resolve<IUserUpdater>();
            userUpdater.UpdateUser(commentator);
} 
        /// <summary>
        /// tolike is passed unchanged to both BuildLike calls, so the same like or unlike is
        /// applied to the series comment and to the liker's copy. The comment may be at any depth
        /// under the critic.
        /// </summary>
        public void LikeComment(string liker, string filmId, string seasonId, Guid criticId, Guid commentId, bool tolike)
        {
            if (!Utility.IsObjectId(liker))
                throw new NotSupportedException("liker");
            var seriesProvider = Container.Resolve<ISeriesProvider>();
            var series = seriesProvider.GetSeriesId(filmId);

            if (series == null)
                throw new SeriesNotExistException(filmId);
            var season = series.Seasons?.FirstOrDefault(a => a.Id == seasonId);
            if (season == null)
                throw new SeasonNotExistException(filmId, seasonId);
            var critic = season.Critics?.FirstOrDefault(a => a.Id == criticId);

            if (critic == null)
                throw new SeriesCriticNotExistException(criticId.ToString(), filmId);
            var userProvider = Container.Resolve<IUserProvider>();
            var likeUser = userProvider.GetUserByIdentifier(liker);

            if (likeUser == null)
                throw new UserNotExistException(liker);
            var commentFinder = Container.Resolve<ICommentRecursiveFinder>();
            var comment = commentFinder.Find(critic, commentId);

            // A missing comment raises CommentSeriesNotExistException, keyed by series id and
            // comment id only, unlike the critic-specific exception used by the reply methods.
            if (comment == null)
                throw new CommentSeriesNotExistException(filmId, commentId.ToString());
            var likedBuilder = Container.Resolve<IElementLikeBuilder>();
            likedBuilder.BuildLike(comment, liker, tolike);
            var seriesUpdater = Container.Resolve<ISeriesUpdater>(EntityUpdaterType.Normal.ToString());
            seriesUpdater.Update(series);
            var seriesLikedAdder = Container.Resolve<ISeriesLikedAdderProvider>(GetUserParameter(likeUser));
            var seasonLikedAdder = Container.Resolve<ISeasonAdderProvider>();
            var criticLikedAdder = Container.Resolve<ICriticAdderProvider>();
            var seriesLiked = seriesLikedAdder.GetSeries(series);
            var seasonLiked = seasonLikedAdder.GetSeason(seriesLiked, season);
            var criticLiked = criticLikedAdder.GetCritic(seasonLiked, criticId);
            var seriesCommentAdder = Container.Resolve<IItemLikedCommentAdderProvider>();
            // The user's counterpart of the comment is obtained from the liker's critic entry
            // using the comment found in the series. The like is then recorded on that counterpart
            // before the user is saved.
            var commentLiked = seriesCommentAdder.GetComment(criticLiked, comment);
            likedBuilder.BuildLike(commentLiked, liker, tolike);
            var userUpdater = Container.Resolve<IUserUpdater>();
            userUpdater.UpdateUser(likeUser);
        }
    }
}
