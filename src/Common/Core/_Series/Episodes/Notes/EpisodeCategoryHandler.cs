/*
 * Records a user's category note on one episode of a series, and manages likes and threaded
 * comments on such notes. Every public method first resolves the series from its provider and
 * walks Seasons then Episodes by id, throwing when a level is missing; most also resolve the
 * acting users and check their identifiers with Utility.IsObjectId. Each change is written into
 * two trees: the acting user's own liked tree (series, season, episode, item), saved through
 * IUserUpdater, and the episode's LocalCritics evaluated elements, saved through ISeriesUpdater.
 * The two copies are linked by sharing the note's Guid and its Type. Services come from the
 * Container inherited from Noter, and some methods then record an activity or start a background
 * upload.
 */
using System;
using System.Linq;
using Evrifen.Service.Utilities;
using Common.Exceptions;
using Common.Providers._Series;
using Common.Providers.Users;
using Common.SharedObject;
using Common.SharedObject.Conversations;
using Common.SharedObject.ESeries;
using Unity;
using Unity.Resolution;
using System.Threading.Tasks;
using Common.Core.Files.Recorders;
using Common.Factories;
using Common.Updaters._Series;
using Common.Updaters.Activities;
using Common.Updaters.Users;
using Common.Notes;
using Common.Updaters.Movies;
using Common.Core.Users.Critics;
using Common.Updaters.Notes;
using NLog;

namespace Common.Core._Series.Episodes.Notes
{
    /// <summary>
    /// Stateless apart from what Noter provides, so each call resolves fresh services from the
    /// Container and loads its own copies of users and series.
    /// </summary>
    public class EpisodeCategoryHandler : Noter, IEpisodeCategoryHandler
    {
        public EpisodeCategoryHandler(ILogger logger) : base(logger)
        {
        }

        /// <summary>
        /// Creates a note when noteElementId is null, or re-rates the noter's existing note with
        /// that id, and returns the user-side note. For example, a first call with degree 4.5
        /// creates a note and an evaluated item, both holding 4.5. A second call that passes that
        /// note's Id with degree 3 finds both by the shared Id and sets them to 3 without adding
        /// new entries.
        /// </summary>
        public ElementBaseLiked Note(string noter, string seriesId, string seasonId, string episodeId, Guid? noteElementId, double degree, string pattern, EvaluateElementType type)
        {
            // The identifier must have object-id form before any lookup is made; otherwise
            // NotSupportedException is thrown with the parameter name as its message.
            if (!Utility.IsObjectId(noter))
            {
                throw new NotSupportedException(nameof(noter));
            }
            var userConversations = Container.Resolve<IUserProvider>().GetUserByIdentifier(noter);
            if (userConversations == null)
            {
                throw new UserNotExistException(noter);
            }

            var series = Container.Resolve<ISeriesProvider>().GetSeriesId(seriesId);
            if (series == null)
            {
                throw new SeriesNotExistException(seriesId);
            }

            // Seasons may be null, and the null-conditional then yields null, so a series without
            // seasons fails the same way as a missing season.
            var seasonSeries = series.Seasons?.FirstOrDefault(a => a.Id == seasonId);
            if (seasonSeries == null)
            {
                throw new Exception($"season with {seasonId} for {seasonId} movie's does longer exist");
            }

            var episodeSeries = seasonSeries.Episodes?.FirstOrDefault(a => a.Id == episodeId);
            if (episodeSeries == null)
            {
                throw new Exception($"episode {episodeId} for season {seasonId} for movie {seriesId}  does longer exist");
            }

            // The adder provider is resolved with the noter as the "user" constructor parameter,
            // so the series, season and episode it returns belong to the noter's own liked tree.
            var seriesLiked = Container.Resolve<ISeriesLikedAdderProvider>(new ParameterOverride("user", userConversations)).GetSeries(series);
            var seasonLiked = Container.Resolve<ISeasonAdderProvider>().GetSeason(seriesLiked, seasonSeries);
            var episodeLiked = Container.Resolve<IEpisodeAdderProvider>().GetEpisode(seasonLiked, episodeSeries);

            // With no id, the factory builds a new note from degree, pattern and type. With an id,
            // the finder returns the noter's existing note, and pattern and type are not applied
            // to it.
            var userElementNote = noteElementId == null ? Container.Resolve<IFilmItemLikedFactory>().Create(degree, pattern, type) : Container.Resolve<IEpisodeItemFinder>().Find(userConversations, seriesId, seasonId, episodeId, noteElementId.Value);
            // The degree is set after the branch so that it also overwrites the value of an
            // existing note found by the finder.
            userElementNote.Degree = degree;
            Container.Resolve<IFilmLikedItemAdder>().Build(episodeLiked, userElementNote);
            // The user is saved before any change is made on the series side, so the user-side
            // note and its Id exist before the episode copy refers to them.
            Container.Resolve<IUserUpdater>().UpdateUser(userConversations);


            // The evaluated element is obtained from the episode for the given type. For an
            // existing note, this type is the caller's argument rather than the stored note's
            // Type.
            var evaluatedElement = Container.Resolve<IFilmCategoryEvaluatedAddProvider>().Build(episodeSeries, type);
            // The episode-side item is matched by the user note's Id, so both copies share one
            // Guid. If no item matches, a new one is created with that Id, the degree and the
            // noter.
            var evaluatedItem = evaluatedElement.Items?.FirstOrDefault(a => a.Id == userElementNote.Id) ?? Container.Resolve<IEvaluateItemFactory>().Create(userElementNote.Id.Value, degree, noter);
            evaluatedItem.Note = degree;
            Container.Resolve<IFilmEvaluatedItemAdder>().Build(evaluatedElement, evaluatedItem);

            // The named registration EntityUpdaterType.Normal selects which ISeriesUpdater saves
            // the series. The same registration is used by every method here.
            Container.Resolve<ISeriesUpdater>(EntityUpdaterType.Normal.ToString()).Update(series);


            // The activity is added after both saves, and its id is captured for the upload below.
            var activityId = Container.Resolve<INoteOnEpisodeCategoryActivityUpdater>(GetUserParameter(userConversations)).Add(seriesId, seasonId, episodeId, userElementNote.Id.Value, noter);
            // The task is not awaited. Note returns without waiting for the upload, and an
            // exception thrown inside the task does not reach this method's caller.
            Task.Run(async () =>
            {
                // Yielding first makes the rest of the lambda run as a continuation, so the upload
                // does not run synchronously inside the call to Task.Run.
                await Task.Yield();
                Container.Resolve<IUserCategoryEpisodeNoteFileHandler>(GetLoggerParam()).Upload(noter, seriesId, seasonId, episodeId, userElementNote.Id.Value, activityId);
            });
            return userElementNote;
        }

        /// <summary>
        /// Attaches a text comment to an existing note. It writes the text both on the noter's own
        /// note and on the matching evaluated item of the episode, and it never creates a note.
        /// </summary>
        public void AddDescription(string noter, string seriesId, string seasonId, string episodeId, Guid noteElementId, string commentCritic)
        {
            if (!Utility.IsObjectId(noter))
            {
                throw new NotSupportedException(nameof(noter));
            }
            var userConversations = Container.Resolve<IUserProvider>().GetUserByIdentifier(noter);
            if (userConversations == null)
            {
                throw new UserNotExistException(noter);
            }

            var series = Container.Resolve<ISeriesProvider>().GetSeriesId(seriesId);
            if (series == null)
            {
                throw new SeriesNotExistException(seriesId);
            }

            var season = series.Seasons?.FirstOrDefault(a => a.Id == seasonId);
            if (season == null)
            {
                throw new Exception($"season with {seasonId} for {seasonId} movie's does longer exist");
            }

            var episodeSeries = season.Episodes?.FirstOrDefault(a => a.Id == episodeId);
            if (episodeSeries == null)
            {
                throw new Exception($"episode {episodeId} for season {seasonId} for series {seriesId}  does longer exist");
            }




            // Unlike Note, a missing note is an error here, because a description can only be
            // added to a note that already exists.
            var userElementNote = Container.Resolve<IEpisodeItemFinder>().Find(userConversations, seriesId, seasonId, episodeId, noteElementId);
            if (userElementNote == null)
            {
                throw new Exception($"impossible to find note {noteElementId} for episode {episodeId} for season {seasonId} for series {seriesId}");
            }
            userElementNote.Comment = commentCritic;
            // The user is saved before the episode-side lookups. If one of those lookups throws,
            // the comment is already stored on the user copy but not on the episode.
            Container.Resolve<IUserUpdater>().UpdateUser(userConversations);

            // The evaluated element is chosen by the stored note's Type, and the item inside it by
            // the note's id. This relies on the user and episode copies sharing both values.
            var evaluatedElement = episodeSeries.LocalCritics.EvaluateElements.FirstOrDefault(a => a.Type == userElementNote.Type);
            if (evaluatedElement == null)
            {
                throw new Exception($"impossible to find {typeof(EvaluatedElement)} of type  {userElementNote.Type} for episode {episodeId} for season {seasonId} for series {seriesId}");
            }
            var evaluatedItem = evaluatedElement.Items?.FirstOrDefault(a => a.Id == noteElementId);
            if (evaluatedItem == null)
            {
                throw new Exception($"impossible to find note for {noter} in  episode {episodeId} for season {seasonId} for series {seriesId}");
            }


            evaluatedItem.Comment = commentCritic;

            Container.Resolve<ISeriesUpdater>(EntityUpdaterType.Normal.ToString()).Update(series);
            // Records the same kind of activity as Note and starts the same non-awaited upload, so
            // editing a description is reported like giving a note.
            var activityId = Container.Resolve<INoteOnEpisodeCategoryActivityUpdater>(GetUserParameter(userConversations)).Add(seriesId, seasonId, episodeId, userElementNote.Id.Value, noter);
            Task.Run(async () =>
            {
                await Task.Yield();
                Container.Resolve<IUserCategoryEpisodeNoteFileHandler>(GetLoggerParam()).Upload(noter, seriesId, seasonId, episodeId, userElementNote.Id.Value, activityId);
            });
        }

        /// <summary>
        /// Adds or removes the liker's like on the owner's note. The owner's tree is only read to
        /// find the note, while the liker's tree gets its own liked item for that note. toLike true
        /// means like and false means unlike.
        /// </summary>
        public void Like(string ownerNote, string seriesId, string seasonId, string episodeId, Guid noteElementId, string liker, bool toLike)
        {
            // Both identifiers are checked before any user is loaded, so a malformed liker id
            // fails even when the owner id is valid.
            if (!Utility.IsObjectId(ownerNote))
            {
                throw new NotSupportedException(nameof(ownerNote));
            }

            if (!Utility.IsObjectId(liker))
            {
                throw new NotSupportedException(nameof(liker));
            }
            var ownerConversation = Container.Resolve<IUserProvider>().GetUserByIdentifier(ownerNote);
            if (ownerConversation == null)
            {
                throw new UserNotExistException(ownerNote);
            }

            var userLikerConversations = Container.Resolve<IUserProvider>().GetUserByIdentifier(liker);
            if (userLikerConversations == null)
            {
                throw new UserNotExistException(liker);
            }
            var series = Container.Resolve<ISeriesProvider>().GetSeriesId(seriesId);
            if (series == null)
            {
                throw new SeriesNotExistException(seriesId);
            }

            var seasonSeries = series.Seasons?.FirstOrDefault(a => a.Id == seasonId);
            if (seasonSeries == null)
            {
                throw new Exception($"season with {seasonId} for {seasonId} movie's does longer exist");
            }

            var episodeSeries = seasonSeries.Episodes?.FirstOrDefault(a => a.Id == episodeId);
            if (episodeSeries == null)
            {
                throw new Exception($"episode {episodeId} for season {seasonId} for movie {seriesId}  does longer exist");
            }



            // The note is looked up in the owner's tree, because only the owner holds it as a note
            // of their own.
            var filmElementUserNote = Container.Resolve<IEpisodeItemFinder>().Find(ownerConversation, seriesId, seasonId, episodeId, noteElementId);
            if (filmElementUserNote == null)
            {
                throw new Exception($"element category note {noteElementId} for episode {episodeId} for season {seasonId} for movie {seriesId}  does longer exist");
            }

            // The liked tree is taken from the liker rather than the owner. The item for the note
            // is obtained by its id and Type within the liker's episode.
            var seriesLiked = Container.Resolve<ISeriesLikedAdderProvider>(GetUserParameter(userLikerConversations)).GetSeries(series);
            var seasonLiked = Container.Resolve<ISeasonAdderProvider>().GetSeason(seriesLiked, seasonSeries);
            var episodeLiked = Container.Resolve<IEpisodeAdderProvider>().GetEpisode(seasonLiked, episodeSeries);
            var filmLikedItem = Container.Resolve<IFilmCategoryNoteAdderProvider>().GetItem(episodeLiked, filmElementUserNote.Id.Value, filmElementUserNote.Type);
            if (filmLikedItem == null)
            {
                throw new Exception($"roleLiked {noteElementId} for episode {episodeId} for season {seasonId} for movie {seriesId}  does longer exist");
            }

            // The same builder instance applies the like first to the liker's item and then to the
            // episode's evaluated item, so the two copies receive the same liker and flag.
            var elementLikeUpdater =Container.Resolve<IElementLikeBuilder>();
            elementLikeUpdater.BuildLike(filmLikedItem, liker, toLike);

           


            var evaluatedElement = episodeSeries.LocalCritics.EvaluateElements.FirstOrDefault(a => a.Type == filmElementUserNote.Type);
            if (evaluatedElement == null)
            {
                throw new Exception($"film-element-note {filmElementUserNote.Type} note for episode {episodeId} for season {seasonId} for movie {seriesId}  does longer exist");
            }
            var evaluatedItem = evaluatedElement.Items?.FirstOrDefault(a => a.Id == noteElementId);
            if (evaluatedItem == null)
            {
                throw new Exception($"film-element-item-note for {ownerNote}  note for episode {episodeId} for season {seasonId} for movie {seriesId}  not found");
            }
            elementLikeUpdater.BuildLike(evaluatedItem, liker, toLike);




            // Only the liker is saved, not the owner, because the owner's tree was only read.
            Container.Resolve<IUserUpdater>().UpdateUser(userLikerConversations);
            Container.Resolve<ISeriesUpdater>(EntityUpdaterType.Normal.ToString()).Update(series);

            // Liking adds an activity that names both the liker and the owner. Unliking removes
            // the activity by note id, liker and ElementNoterType.Category.
            if (toLike)
            {
                Container.Resolve<ILikeOnEpisodeCategoryNoteActivityUpdater>(GetUserParameter(userLikerConversations)).Add(seriesId, seasonId, episodeId, noteElementId, liker, ownerNote);
            }
            else
            {
                Container.Resolve<ILikeOnEpisodeCategoryNoteActivityUpdater>(GetUserParameter(userLikerConversations)).Remove(noteElementId, liker, ElementNoterType.Category);
            }
        }

        /// <summary>
        /// Adds a top-level comment by the commentator to the owner's note and returns it. One
        /// comment object is placed under the commentator's liked item and under the episode's
        /// evaluated item, so both copies carry the same comment Id.
        /// </summary>
        public LocalComment Comment(string ownerNote, string seriesId, string seasonId, string episodeId, Guid noteElementId, string commentator, string comment)
        {
            if (!Utility.IsObjectId(ownerNote))
            {
                throw new NotSupportedException(nameof(ownerNote));
            }
            if (!Utility.IsObjectId(commentator))
            {
                throw new NotSupportedException(nameof(commentator));
            }
            // The commentator is loaded before the owner, so when both users are missing, the
            // exception names the commentator.
            var userConversationsCommentator = Container.Resolve<IUserProvider>().GetUserByIdentifier(commentator);
            if (userConversationsCommentator == null)
            {
                throw new UserNotExistException(commentator);
            }

            var userConversations = Container.Resolve<IUserProvider>().GetUserByIdentifier(ownerNote);
            if (userConversations == null)
            {
                throw new UserNotExistException(ownerNote);
            }


            var series = Container.Resolve<ISeriesProvider>().GetSeriesId(seriesId);
            if (series == null)
            {
                throw new SeriesNotExistException(seriesId);
            }

            var seasonSeries = series.Seasons?.FirstOrDefault(a => a.Id == seasonId);
            if (seasonSeries == null)
            {
                throw new Exception($"season with {seasonId} for {seasonId} movie's does longer exist");
            }

            var episodeSeries = seasonSeries.Episodes?.FirstOrDefault(a => a.Id == episodeId);
            if (episodeSeries == null)
            {
                throw new Exception($"episode {episodeId} for season {seasonId} for movie {seriesId}  does longer exist");
            }



            // The note is found in the owner's tree, but the liked item below is obtained in the
            // commentator's tree. This is the commentator's own copy of the thread.
            var filmElementUserNote = Container.Resolve<IEpisodeItemFinder>().Find(userConversations, seriesId, seasonId, episodeId, noteElementId);
            if (filmElementUserNote == null)
            {
                throw new Exception($"element category note {noteElementId} for episode {episodeId} for season {seasonId} for movie {seriesId}  does longer exist");
            }

            var seriesLiked = Container.Resolve<ISeriesLikedAdderProvider>(GetUserParameter(userConversationsCommentator)).GetSeries(series);
            var seasonLiked = Container.Resolve<ISeasonAdderProvider>().GetSeason(seriesLiked, seasonSeries);
            var episodeLiked = Container.Resolve<IEpisodeAdderProvider>().GetEpisode(seasonLiked, episodeSeries);
            var filmLikedItem = Container.Resolve<IFilmCategoryNoteAdderProvider>().GetItem(episodeLiked, filmElementUserNote.Id.Value, filmElementUserNote.Type);






            var elementCommentUpdater = Container.Resolve<IElementCommentBuilder>();
            // The comment is created once from the commentator and the text, and that single
            // instance is attached twice below.
            var commentObject = Container.Resolve<ICommentFactory>().CreateComment(commentator, comment);
            elementCommentUpdater.AddComment(filmLikedItem, commentObject);


            var evaluatedElement = episodeSeries.LocalCritics.EvaluateElements.FirstOrDefault(a => a.Type == filmElementUserNote.Type);
            if (evaluatedElement == null)
            {
                throw new Exception($"film-element-note {filmElementUserNote.Type} note for episode {episodeId} for season {seasonId} for movie {seriesId}  does longer exist");
            }
            var evaluatedItem = evaluatedElement.Items?.FirstOrDefault(a => a.Id == noteElementId);
            if (evaluatedItem == null)
            {
                throw new Exception($"film-element-item-note for {ownerNote}  note for episode {episodeId} for season {seasonId} for movie {seriesId}  not found");
            }
            // The episode-side item is found by the note's Type and id, as in Like, before the
            // shared comment object is added to it.
            elementCommentUpdater.AddComment(evaluatedItem, commentObject);



            Container.Resolve<IUserUpdater>().UpdateUser(userConversationsCommentator);
            Container.Resolve<ISeriesUpdater>(EntityUpdaterType.Normal.ToString()).Update(series);

            // The activity is recorded with the comment's Id, which is the key that RemoveComment
            // later passes when it removes it.
            Container.Resolve<ICommentOnEpisodeCategoryNoteUpdater>(GetUserParameter(userConversationsCommentator)).Add(commentObject.Id, seriesId, seasonId, episodeId, noteElementId, commentator, ownerNote);

            return commentObject;
        }

        /// <summary>
        /// Removes a top-level comment from a note on the episode and from the commentator's own
        /// copy. It takes no user identifiers: the commentator comes from the comment itself.
        /// </summary>
        public void RemoveComment(string seriesId, string seasonId, string episodeId, Guid noteElementId, Guid commentId)
        {


            var series = Container.Resolve<ISeriesProvider>().GetSeriesId(seriesId);
            if (series == null)
            {
                throw new SeriesNotExistException(seriesId);
            }

            var seasonSeries = series.Seasons?.FirstOrDefault(a => a.Id == seasonId);
            if (seasonSeries == null)
            {
                throw new Exception($"season with {seasonId} for {seasonId} movie's does longer exist");
            }

            var episodeSeries = seasonSeries.Episodes?.FirstOrDefault(a => a.Id == episodeId);
            if (episodeSeries == null)
            {
                throw new Exception($"episode {episodeId} for season {seasonId} for movie {seriesId}  does longer exist");
            }
            // An episode with no evaluated elements has nothing to remove, so the method returns
            // without saving anything.
            if (episodeSeries.LocalCritics?.EvaluateElements == null)
            {
                return;
            }

            EvaluatedItem categoryNote = null;
            // Each evaluated element's items are scanned for the note id, since the caller gives
            // no type to choose an element.
            foreach (var evaluatedElement in episodeSeries.LocalCritics?.EvaluateElements)
            {
                foreach (var evaluatedItem in evaluatedElement.Items)
                {
                    if (evaluatedItem.Id == noteElementId)
                    {
                        categoryNote = evaluatedItem;
                        break;
                    }
                }
            }
            // A missing note or comment ends the call quietly, so removing an already removed
            // comment changes nothing.
            var commentToRemove = categoryNote?.Comments?.FirstOrDefault(a => a.Id == commentId);
            if (commentToRemove == null)
            {
                return;
            }
            var itemCommentBuilder = Container.Resolve<IElementCommentBuilder>();

            // The commentator is loaded by the identifier stored on the comment. Their liked
            // series, season and episode are then searched with null-conditionals, so a missing
            // level skips the user-side removal.
            var commentator = Container.Resolve<IUserProvider>().GetUserByIdentifier(commentToRemove.Commentator);
            var commentatorSeriesLiked = commentator?.Series.Elements.FirstOrDefault(a => a.Series?.Id == seriesId);
            if (commentatorSeriesLiked != null)
            {
                var commentatorSeasonLiked = commentatorSeriesLiked.SeasonLikeds?.FirstOrDefault(a => a.Season?.Id == seasonId);
                var commentatorEpisodeLiked = commentatorSeasonLiked?.EpisodeLikeds?.FirstOrDefault(a => a.Episode?.Id == episodeId);
                // On the user side the item is matched by the note id, which is the Guid shared
                // with the episode copy.
                var filmItemLiked = commentatorEpisodeLiked?.LocalCritics?.Elements?.FirstOrDefault(a => a.Id == noteElementId);
                if (filmItemLiked != null)
                {
                    itemCommentBuilder.RemoveComment(filmItemLiked, commentToRemove.Id);
                }
            }

            // The episode-side removal happens whether or not the commentator's copy was found.
            itemCommentBuilder.RemoveComment(categoryNote, commentToRemove.Id);
            Container.Resolve<ISeriesUpdater>(EntityUpdaterType.Normal.ToString()).Update(series);
            Container.Resolve<IUserUpdater>().UpdateUser(commentator);
            // The activity can only be removed through a loaded user, so when the commentator is
            // not found the method stops after the saves.
            if (commentator == null)
            {
                return;
            }
            Container.Resolve<ICommentOnEpisodeRoleNoteUpdater>(GetUserParameter(commentator)).Remove(commentToRemove.Id);
        }

        /// <summary>
        /// Adds a reply under an existing comment of a note and returns the reply. On the episode
        /// side the parent may sit at any depth. On the commentator's side the reply is added
        /// directly to their liked item for the note, not under a parent.
        /// </summary>
        public LocalComment CommentToComment(string ownerNote, string seriesId, string seasonId, string episodeId, Guid noteElementId, Guid parentCommentId, string commentator,
            string comment)
        {
            if (!Utility.IsObjectId(ownerNote))
            {
                throw new NotSupportedException(nameof(ownerNote));
            }
            if (!Utility.IsObjectId(commentator))
            {
                throw new NotSupportedException(nameof(commentator));
            }
            var userConversations = Container.Resolve<IUserProvider>().GetUserByIdentifier(ownerNote);
            if (userConversations == null)
            {
                throw new UserNotExistException(ownerNote);
            }

            var userConversationsCommentator = Container.Resolve<IUserProvider>().GetUserByIdentifier(commentator);
            if (userConversationsCommentator == null)
            {
                throw new UserNotExistException(commentator);
            }

            var series = Container.Resolve<ISeriesProvider>().GetSeriesId(seriesId);
            if (series == null)
            {
                throw new SeriesNotExistException(seriesId);
            }

            var seasonSeries = series.Seasons?.FirstOrDefault(a => a.Id == seasonId);
            if (seasonSeries == null)
            {
                throw new Exception($"season with {seasonId} for {seasonId} movie's does longer exist");
            }

            var episodeSeries = seasonSeries.Episodes?.FirstOrDefault(a => a.Id == episodeId);
            if (episodeSeries == null)
            {
                throw new Exception($"episode {episodeId} for season {seasonId} for movie {seriesId}  does longer exist");
            }


            // The owner's note supplies the Type that selects the evaluated element and, later,
            // the commentator's liked item.
            var filmElementUserNote = Container.Resolve<IEpisodeItemFinder>().Find(userConversations, seriesId, seasonId, episodeId, noteElementId);
            if (filmElementUserNote == null)
            {
                throw new Exception($"element category note {noteElementId} for episode {episodeId} for season {seasonId} for movie {seriesId}  does longer exist");
            }





            var evaluatedElement = episodeSeries.LocalCritics.EvaluateElements.FirstOrDefault(a => a.Type == filmElementUserNote.Type);
            if (evaluatedElement == null)
            {
                throw new Exception($"film-element-note {filmElementUserNote.Type} note for episode {episodeId} for season {seasonId} for movie {seriesId}  does longer exist");
            }
            var evaluatedItem = evaluatedElement.Items?.FirstOrDefault(a => a.Id == noteElementId);
            if (evaluatedItem == null)
            {
                throw new Exception($"film-element-item-note for {ownerNote}  note for episode {episodeId} for season {seasonId} for movie {seriesId}  not found");
            }





            // The parent comment is searched recursively inside the evaluated item, so a reply to
            // a reply can be the parent.
            var filmCommentLiked = Container.Resolve<ICommentRecursiveFinder>().Find(evaluatedItem, parentCommentId);
            if (filmCommentLiked == null)
            {
                throw new CommentEpisodeRoleNoteCriticNotExistException(noteElementId.ToString(), seriesId, seasonId, episodeId, parentCommentId.ToString());
            }

            var elementCommentUpdater = Container.Resolve<IElementCommentBuilder>();
            var commentObject = Container.Resolve<ICommentFactory>().CreateComment(commentator, comment);
            elementCommentUpdater.AddComment(filmCommentLiked, commentObject);

            // The series is saved before the commentator's tree is built. If a step below throws,
            // the reply stays on the episode without a user-side copy.
            Container.Resolve<ISeriesUpdater>(EntityUpdaterType.Normal.ToString()).Update(series);

            var commentatorSeriesLiked = Container.Resolve<ISeriesLikedAdderProvider>(GetUserParameter(userConversationsCommentator)).GetSeries(series);
            var commentatorSeasonLiked = Container.Resolve<ISeasonAdderProvider>().GetSeason(commentatorSeriesLiked, seasonSeries);
            var commentatorEpisodeLiked = Container.Resolve<IEpisodeAdderProvider>().GetEpisode(commentatorSeasonLiked, episodeSeries);
            // The commentator's liked item is obtained by the owner's note id and Type. The reply
            // is attached at this item's level, and the same object is used as on the episode
            // side.
            var filmLikedItem = Container.Resolve<IFilmCategoryNoteAdderProvider>().GetItem(commentatorEpisodeLiked, filmElementUserNote.Id.Value, filmElementUserNote.Type);

            elementCommentUpdater.AddComment(filmLikedItem, commentObject);
            Container.Resolve<IUserUpdater>().UpdateUser(userConversationsCommentator);

            return commentObject;
        }

        /// <summary>
        /// Deletes a reply that is a direct child of the given parent comment, from the episode
        /// copy and from the commentator's copy. Unlike the other methods, it does not check
        /// ownerNote with IsObjectId.
        /// </summary>
        public void RemoveCommentFromComment(string ownerNote, string seriesId, string seasonId, string episodeId, Guid noteElementId, Guid parentCommentId, Guid commentId)
        {
            var userConversations = Container.Resolve<IUserProvider>().GetUserByIdentifier(ownerNote);
            if (userConversations == null)
            {
                throw new UserNotExistException(ownerNote);
            }
            var series = Container.Resolve<ISeriesProvider>().GetSeriesId(seriesId);
            if (series == null)
            {
                throw new SeriesNotExistException(seriesId);
            }

            var season = series.Seasons?.FirstOrDefault(a => a.Id == seasonId);
            if (season == null)
            {
                throw new Exception($"season with {seasonId} for {seasonId} movie's does longer exist");
            }

            var episodeSeries = season.Episodes?.FirstOrDefault(a => a.Id == episodeId);
            if (episodeSeries == null)
            {
                throw new Exception($"episode {episodeId} for season {seasonId} for movie {seriesId}  does longer exist");
            }


            var filmElementUserNote = Container.Resolve<IEpisodeItemFinder>().Find(userConversations, seriesId, seasonId, episodeId, noteElementId);
            if (filmElementUserNote == null)
            {
                throw new Exception($"element category note {noteElementId} for episode {episodeId} for season {seasonId} for movie {seriesId}  does longer exist");
            }


            var evaluatedElement = episodeSeries.LocalCritics.EvaluateElements.FirstOrDefault(a => a.Type == filmElementUserNote.Type);
            if (evaluatedElement == null)
            {
                throw new Exception($"film-element-note {filmElementUserNote.Type} note for episode {episodeId} for season {seasonId} for movie {seriesId}  does longer exist");
            }
            var evaluatedItem = evaluatedElement.Items?.FirstOrDefault(a => a.Id == noteElementId);
            if (evaluatedItem == null)
            {
                throw new Exception($"film-element-item-note for {ownerNote} note for episode {episodeId} for season {seasonId} for movie {seriesId}  not found");
            }

            // The parent is found recursively, but the reply to remove must be in the parent's own
            // Comments list.
            var parentComment = Container.Resolve<ICommentRecursiveFinder>().Find(evaluatedItem, (parentCommentId));
            if (parentComment == null)
            {
                throw new CommentEpisodeRoleNoteCriticNotExistException(noteElementId.ToString(), seriesId, seasonId, episodeId, parentCommentId.ToString());
            }
            var commentToRemove = parentComment.Comments?.FirstOrDefault(a => a.Id == commentId);
            // A reply that is not found ends the call without saving, so repeating a removal has
            // no effect.
            if (commentToRemove == null) return;




            var itemCommentBuilder = Container.Resolve<IElementCommentBuilder>();
            // The reply is removed from the episode-side parent first. The commentator is then
            // derived from the removed reply's stored identifier.
            itemCommentBuilder.RemoveComment(parentComment, commentId);


            var commentator = Container.Resolve<IUserProvider>().GetUserByIdentifier(commentToRemove.Commentator);
            var commentatorSeriesLiked = commentator?.Series.Elements.FirstOrDefault(a => a.Series?.Id == seriesId);
            if (commentatorSeriesLiked != null)
            {
                var commentatorSeasonLiked = commentatorSeriesLiked.SeasonLikeds?.FirstOrDefault(a => a.Season?.Id == seasonId);
                var commentatorEpisodeLiked = commentatorSeasonLiked?.EpisodeLikeds?.FirstOrDefault(a => a.Episode?.Id == episodeId);
                // Here the commentator's item is matched by note Type instead of by id, and the
                // reply is removed from that item's level. That is the level where
                // CommentToComment added it.
                var filmItemLiked = commentatorEpisodeLiked?.LocalCritics?.Elements?.FirstOrDefault(a => a.Type == filmElementUserNote.Type);
                if (filmItemLiked != null)
                {
                    itemCommentBuilder.RemoveComment(filmItemLiked, commentToRemove.Id);
                }
            }




            // The commentator and the series are saved even when the commentator's liked path was
            // not found. No activity is removed here.
            Container.Resolve<IUserUpdater>().UpdateUser(commentator);
            Container.Resolve<ISeriesUpdater>(EntityUpdaterType.Normal.ToString()).Update(series);


        }

        /// <summary>
        /// Adds or removes a like on a comment at any depth under a category note. It updates the
        /// episode's comment and the liker's own counterpart of that comment.
        /// </summary>
        public void LikeComment(string seriesId, string seasonId, string episodeId, Guid elementId, Guid commentId, string liker, bool tolike)
        {

            // Only the liker is validated. The comment's author is not loaded, so the author's
            // tree is left unchanged.
            if (!Utility.IsObjectId(liker))
            {
                throw new NotSupportedException(nameof(liker));
            }
            var series = Container.Resolve<ISeriesProvider>().GetSeriesId(seriesId);
            if (series == null)
            {
                throw new SeriesNotExistException(seriesId);
            }

            var seasonSeries = series.Seasons?.FirstOrDefault(a => a.Id == seasonId);
            if (seasonSeries == null)
            {
                throw new Exception($"season with {seasonId} for {seasonId} movie's does longer exist");
            }

            var episodeSeries = seasonSeries.Episodes?.FirstOrDefault(a => a.Id == episodeId);
            if (episodeSeries == null)
            {
                throw new Exception($"episode {episodeId} for season {seasonId} for movie {seriesId}  does longer exist");
            }
            var userConversations = Container.Resolve<IUserProvider>().GetUserByIdentifier(liker);
            if (userConversations == null)
            {
                throw new UserNotExistException(liker);
            }

            // The note is found by id across the episode's LocalCritics through the finder,
            // without a type, which differs from the Type-based lookup in the other methods.
            var evaluatedItem = Container.Resolve<IEvaluatedItemFinder>().FindCategoryNote(episodeSeries.LocalCritics, elementId);
            if (evaluatedItem == null)
            {
                throw new Exception($"element category note {elementId} for movie does longer exist");
            }
            // The comment may be a reply at any depth, because the search is recursive.
            var comment = Container.Resolve<ICommentRecursiveFinder>().Find(evaluatedItem, commentId);
            if (comment == null)
            {
                throw new CommentEpisodeCategoryNoteExistException(elementId.ToString(), seriesId, seasonId, episodeId, commentId.ToString());
            }



            var elementLikeBuilder = Container.Resolve<IElementLikeBuilder>();
            // The like is applied to the episode's comment, and the series is saved, before the
            // liker's tree is touched.
            elementLikeBuilder.BuildLike(comment, liker, tolike);

            Container.Resolve<ISeriesUpdater>(EntityUpdaterType.Normal.ToString()).Update(series);

            var seriesLiked = Container.Resolve<ISeriesLikedAdderProvider>(GetUserParameter(userConversations)).GetSeries(series);
            var seasonLiked = Container.Resolve<ISeasonAdderProvider>().GetSeason(seriesLiked, seasonSeries);
            var episodeLiked = Container.Resolve<IEpisodeAdderProvider>().GetEpisode(seasonLiked, episodeSeries);
            // The note is looked up again to read its Type, which selects the liker's liked item
            // together with the note id.
            var categoryNote = Container.Resolve<IEvaluatedItemFinder>().GetResponse(episodeSeries.LocalCritics, elementId);


            var filmCategoryNote = Container.Resolve<IFilmCategoryNoteAdderProvider>().GetItem(episodeLiked, evaluatedItem.Id.Value, categoryNote.Type);
            // The provider returns the liker-side counterpart of the episode comment inside that
            // liked item. The same builder applies the same liker and flag to it.
            var commentLike = Container.Resolve<ICommentAdderProvider>().GetComment(filmCategoryNote, comment);
            elementLikeBuilder.BuildLike(commentLike, liker, tolike);

            Container.Resolve<IUserUpdater>().UpdateUser(userConversations);
        }
    }
}
