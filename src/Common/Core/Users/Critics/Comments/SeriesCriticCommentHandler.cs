/*
 * Adds, removes and likes comments on a critic of a series while keeping two copies in step. One
 * copy is the critic stored on the series, saved through the series updater registered under the
 * name of EntityUpdaterType.Normal. The other is the matching critic inside the acting user's
 * liked-series entry, saved through the user updater. Each method loads the series, finds the
 * critic by Guid, applies the change through the element comment or like builders and saves both
 * sides. Top-level comments also add or remove a comment activity for the user. Replies are found
 * at any depth by a recursive finder.
 */
using System.Linq;
using Common.Exceptions;
using Common.Factories;
using Common.Providers.Users;
using Common.Providers._Series;
using Common.SharedObject;
using Common.SharedObject.Conversations;
using Common.Updaters.Activities.Critics;
using Common.Updaters.Movies;
using Common.Updaters.Notes;
using Common.Updaters.Users;
using Evrifen.Service.Utilities;
using Unity;
using Common.Updaters._Series;

namespace Common.Core.Users.Critics.Comments
{
    public class SeriesCriticCommentHandler : CriticCommentHandler, IFilmCriticCommentHandler
    {
        /// <summary>
        /// Adds a top-level comment. One comment object from the factory goes into both the
        /// commentator's copy of the critic and the series' critic, so both carry the same id. An
        /// activity then links that id to the critic, the series and the critic's owner.
        /// </summary>
        public LocalComment AddComment(string ownerCritic, string filmId, System.Guid criticId, string commentatorId, string comment)
        {
            // Both ids must be object ids, and any other format is rejected with
            // NotSupportedException before anything is loaded.
            if (!Utility.IsObjectId(commentatorId))
                throw new System.NotSupportedException("commentatorId");

            if (!Utility.IsObjectId(ownerCritic))
                throw new System.NotSupportedException("ownerCritic");

            var seriesProvider = Container.Resolve<ISeriesProvider>();

            // In this method a missing series, user or critic throws a plain Exception, while the
            // other methods throw the typed not-exist exceptions.
            var serie = seriesProvider.GetSeriesId(filmId);

            if (serie == null)
                throw new System.Exception($"series {filmId} does longer exist");

            var userProvider = Container.Resolve<IUserProvider>();
            var user = userProvider.GetUserByIdentifier(commentatorId);

            if (user == null)
                throw new System.Exception($"user with {commentatorId} does longer exist");

            // Only the series' top-level critics are searched, by Guid, and a null Critics list
            // counts as not found.
            var criticBase = serie.Critics?.FirstOrDefault(a => a.Id == criticId);

            if (criticBase == null)
                throw new System.Exception($"critic {criticId} for series {serie.Id} does longer exist");

            // The commentator's liked-series entry and that entry's copy of the critic come from
            // the adder providers, resolved with a parameter built from the user.
            var seriesAdder = Container.Resolve<ISeriesLikedAdderProvider>(GetUserParameter(user));
            var seriesLiked = seriesAdder.GetSeries(serie);

            var criticsAdder = Container.Resolve<ICriticAdderProvider>();
            var critic = criticsAdder.GetCritic(seriesLiked, criticId);

            var commentFactory = Container.Resolve<ICommentFactory>();
            var comm = commentFactory.CreateComment(commentatorId, comment);

            var commentsBuilder = Container.Resolve<IElementCommentBuilder>();

            // The user's copy is written and saved before the series copy below.
            commentsBuilder.AddComment(critic, comm);

            var updater = Container.Resolve<IUserUpdater>();
            updater.UpdateUser(user);

            
            commentsBuilder.AddComment(criticBase, comm);

            var updaterSeries = Container.Resolve<ISeriesUpdater>(EntityUpdaterType.Normal.ToString());
            updaterSeries.Update(serie);

            var commentActivityAdder = Common.Containers.UnityContainerCommon.GetContainer().Resolve<ICommentOnCriticFilmActivityUpdater>(GetUserParameter(user));

            // The activity is keyed by the new comment's id, and Remove later deletes it by that
            // same id.
            commentActivityAdder.Add(criticId, filmId, ownerCritic, comm.Id, comm.Commentator, CommentOnCriticFilmType.Series);

            return comm;
        }

        /// <summary>
        /// Removes a top-level comment. Only the critic's direct comments are searched, so an
        /// unknown id, or the id of a nested reply, returns without any change.
        /// </summary>
        public void Remove(System.Guid id, string filmId, System.Guid criticId)
        {
            var providerSeries = Container.Resolve<ISeriesProvider>();
            var series = providerSeries.GetSeriesId(filmId);

            if (series == null)
                throw new System.Exception($"series with {filmId} dose longer exist");

            var criticBase = series.Critics?.FirstOrDefault(a => a.Id == criticId); 

            if (criticBase == null)
                throw new System.Exception($"critic {criticId} for series {series.Id} does longer exist");

            // A null Comments list also counts as not found and returns quietly.
            var comment = criticBase.Comments?.FirstOrDefault(a => a.Id == id);

            if (comment == null)
                return;

            var buildComment = Container.Resolve<IElementCommentBuilder>();
            buildComment.RemoveComment(criticBase, id);


            // The series is saved before the commentator is looked up, so the series-side removal
            // stands even when the user side finds nothing.
            var updaterSeries = Container.Resolve<ISeriesUpdater>(EntityUpdaterType.Normal.ToString());
            updaterSeries.Update(series);


            var providerUser = Container.Resolve<IUserProvider>();
            // The commentator is read from the removed comment object, which is still held locally
            // after its removal from the series.
            var user = providerUser.GetUserByIdentifier(comment.Commentator);

            // Unlike the add paths, the user's entry is only looked up here, not obtained through
            // the adder provider. Example: a commentator with no liked entry for this series gets
            // no user save, yet the activity below is still removed because the user exists.
            var seriesLiked = user?.Series.Elements.FirstOrDefault(a => a.Series.Id == series.Id);

            var userCritic = seriesLiked?.Critics?.FirstOrDefault(a => a.Id == criticId);


            if (userCritic != null)
            {
                buildComment.RemoveComment(userCritic, id);

                var updater = Container.Resolve<IUserUpdater>();
                updater.UpdateUser(user);
            }

            // Without a user there is nothing to resolve the per-user activity updater with, so
            // the method ends here.
            if (user == null)
                return;


            var containerCommon =Common.Containers.UnityContainerCommon.GetContainer();
            var commentActivityRemover =containerCommon.Resolve<ICommentOnCriticFilmActivityUpdater>(GetUserParameter(user));
            commentActivityRemover.Remove(id);
        }

        /// <summary>
        /// Adds a reply under any comment in the critic's thread. On the series copy the reply is
        /// nested under its parent. On the commentator's copy it is added directly to the critic,
        /// not under a parent. The series is saved first, then the user, and no activity is
        /// recorded for replies.
        /// </summary>
        public LocalComment AddCommentToComment(string filmId, System.Guid criticId, System.Guid commentParentId,
            string commentator, string comment)
        {
            if (!Utility.IsObjectId(commentator))
                throw new System.NotSupportedException("commentator");

            var providerSeries = Container.Resolve<ISeriesProvider>();
            var series = providerSeries.GetSeriesId(filmId);

            if (series == null)
                throw new SeriesNotExistException(filmId);

            var criticBase = series.Critics?.FirstOrDefault(a => a.Id == criticId);

            if (criticBase == null)
                throw new SeriesCriticNotExistException(criticId.ToString(), filmId);

            var providerUser = Container.Resolve<IUserProvider>();
            var user = providerUser.GetUserByIdentifier(commentator);

            if (user == null)
                throw new UserNotExistException(commentator);

            var commentFactory = Container.Resolve<ICommentFactory>();
            var comm = commentFactory.CreateComment(commentator, comment);

            var commentBuilder = Container.Resolve<IElementCommentBuilder>();
            // The search is recursive, so the parent can sit at any depth of the thread under this
            // critic.
            var commentParent = Container.Resolve<ICommentRecursiveFinder>().Find(criticBase, commentParentId);

            if (commentParent == null)
                throw new CommentSeriesCriticNotExistException(criticId.ToString(), filmId,commentParentId.ToString());

            commentBuilder.AddComment(commentParent, comm);

            var updaterSeries = Container.Resolve<ISeriesUpdater>(EntityUpdaterType.Normal.ToString());

            updaterSeries.Update(series);

            var seriesAdder = Container.Resolve<ISeriesLikedAdderProvider>(GetUserParameter(user));
            var seriesLiked = seriesAdder.GetSeries(series);

            var criticsAdder = Container.Resolve<ICriticAdderProvider>();
            var critic = criticsAdder.GetCritic(seriesLiked, criticId);

            commentBuilder.AddComment(critic, comm);


            var updater = Container.Resolve<IUserUpdater>();
            updater.UpdateUser(user);

            return comm;
        }

        /// <summary>
        /// Removes a reply that must be a direct child of the given parent; a reply nested deeper
        /// under that parent throws.
        /// </summary>
        public void RemoveCommentFromComment(System.Guid commentId, System.Guid commentParentId, string entityId, System.Guid criticId)
        {
            var providerSeries = Container.Resolve<ISeriesProvider>();
            var series = providerSeries.GetSeriesId(entityId);

            if (series == null)
                throw new SeriesNotExistException(entityId);


            var criticBase = series.Critics?.FirstOrDefault(a => a.Id == criticId);

            if (criticBase == null)
                throw new SeriesCriticNotExistException(criticId.ToString(), entityId);

            var commentParent = Container.Resolve<ICommentRecursiveFinder>().Find(criticBase, commentParentId);
            if (commentParent == null)
                throw new CommentSeriesCriticNotExistException(criticId.ToString(), entityId, commentParentId.ToString());

            // The parent, found at any depth, is searched only one level down for the reply.
            var comment = commentParent.Comments.FirstOrDefault(a => a.Id == commentId);

            if (comment == null)
                throw new System.Exception($"comment with {commentParentId} does longer contain comment with {commentId}");

            var commentBuilder = Container.Resolve<IElementCommentBuilder>();

            var providerUser = Container.Resolve<IUserProvider>();
            commentBuilder.RemoveComment(commentParent, commentId);

            var updaterSeries = Container.Resolve<ISeriesUpdater>(EntityUpdaterType.Normal.ToString());
            updaterSeries.Update(series);

            // The commentator is looked up only after the series has been saved, so a missing user
            // throws with the series change already stored.
            var user = providerUser.GetUserByIdentifier(comment.Commentator);
            

            if (user == null)
                throw new System.Exception($"user with {comment.Commentator} does longer exist");

            var seriesAdder = Container.Resolve<ISeriesLikedAdderProvider>(GetUserParameter(user));
            var seriesLiked = seriesAdder.GetSeries(series);

            var criticsAdder = Container.Resolve<ICriticAdderProvider>();
            var critic = criticsAdder.GetCritic(seriesLiked, criticId);

            // Removes the reply from the commentator's critic copy, at the critic level, which is
            // where AddCommentToComment placed it.
            commentBuilder.RemoveComment(critic, commentId);
            
            var updater = Container.Resolve<IUserUpdater>();
            updater.UpdateUser(user);
        }

        /// <summary>
        /// Sets or clears a like on a comment at any depth, first on the series copy and then on
        /// the liker's copy. The liker's own liked-series entry is used, not the commentator's.
        /// </summary>
        public void LikeComment(string liker, string filmId, System.Guid criticId, System.Guid commentId, bool tolike)
        {
            if (!Utility.IsObjectId(liker))
                throw new System.NotSupportedException("liker");

            var providerSeries = Container.Resolve<ISeriesProvider>();
            var series = providerSeries.GetSeriesId(filmId);

            if (series == null)
                throw new SeriesNotExistException(filmId);


            var criticBase = series.Critics?.FirstOrDefault(a => a.Id == criticId); 

            if (criticBase == null)
                throw new SeriesCriticNotExistException(criticId.ToString(), filmId);

            var providerUser = Container.Resolve<IUserProvider>();
            var user = providerUser.GetUserByIdentifier(liker);

            if (user == null)
                throw new UserNotExistException(liker);

            var commentFinder = Container.Resolve<ICommentRecursiveFinder>();
            var actualComment = commentFinder.Find(criticBase, commentId);

            if (actualComment == null)
                throw new CommentSeriesNotExistException(filmId, commentId.ToString());

            var lLikeBuilder = Container.Resolve<IElementLikeBuilder>();
            // BuildLike receives tolike, so the same call both adds and withdraws the liker's
            // like.
            lLikeBuilder.BuildLike(actualComment, liker, tolike);

            var updaterSeries = Container.Resolve<ISeriesUpdater>(EntityUpdaterType.Normal.ToString());
            updaterSeries.Update(series);

            var providerSeriesLiked = Container.Resolve<ISeriesLikedAdderProvider>(GetUserParameter(user));
            var seriesLiked = providerSeriesLiked.GetSeries(series);

            var criticProvider = Container.Resolve<ICriticAdderProvider>();
            var criticActual = criticProvider.GetCritic(seriesLiked, criticId);

            // Gets the liker-side counterpart of the series comment from the liker's critic copy,
            // so the same BuildLike call is applied to both copies before the liker is saved.
            var providerComment = Container.Resolve<IItemLikedCommentAdderProvider>();
            var comment = providerComment.GetComment(criticActual, actualComment);

            lLikeBuilder.BuildLike(comment, liker, tolike);

            var updater = Container.Resolve<IUserUpdater>();
            updater.UpdateUser(user);
        }
    }
}
