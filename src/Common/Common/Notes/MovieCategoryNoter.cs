/*
 * Manages the notes users give to a category of a movie, plus likes, comments and replies on those
 * notes, keeping two copies of each note in step. One copy sits in the movie's local critics and
 * the other in the acting user's liked-movie record. Each public method resolves its services from
 * Container per call and loads the movie and usually the user. It then changes the movie-side copy
 * and the user-side copy, saves them through IMovieUpdater and IUserUpdater, and in most methods
 * records an activity. User-scoped services get the user through GetUserParameter, and Note and
 * AddDescriptionToNote also start a background file upload after the activity is recorded.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Common.Containers;
using Common.Core.Files.Recorders;
using Common.Core.Users.Critics;
using Common.Exceptions;
using Common.Factories;
using Common.Providers.Movies;
using Common.Providers.Users;
using Common.SharedObject;
using Common.SharedObject.Cinemas;
using Common.SharedObject.Conversations;
using Common.Updaters;
using Common.Updaters._Series;
using Common.Updaters.Activities;
using Common.Updaters.Movies;
using Common.Updaters.Notes;
using Common.Updaters.Users;
using Evrifen.Service.Utilities;
using NLog;
using Unity;
using Unity.Resolution;

namespace Common.Notes
{
    /// <summary>
    /// The movie-side and user-side copies of a note are matched by the note's Id. Both copies are
    /// created with one Id in Note, and every later method relies on that Id match to reach the
    /// second copy.
    /// </summary>
    public class MovieCategoryNoter : MovieElementNoter, IMovieCategoryNoter
    {
        #region constructors

        public MovieCategoryNoter(ILogger logger) : base(logger)
        {
        }

        #endregion

        /// <summary>
        /// Creates or re-scores the user's note on one category of the movie and returns the
        /// user-side note item. When noteElementId is null, a new item is built from degree,
        /// pattern and type. Otherwise the existing item is found in the user's record by
        /// movie.Link and that id, and no null check follows, so an unknown id throws at the Degree
        /// assignment.
        /// </summary>
        public ElementBaseLiked Note(string noter, string movieId, Guid? noteElementId, double degree, string pattern,
            EvaluateElementType type)
        {
            // The identifier format is checked before any lookup, so a malformed noter fails with
            // NotSupportedException without touching storage.
            if (!Utility.IsObjectId(noter))
                throw new NotSupportedException("noter");
            var user = Container.Resolve<IUserProvider>()
                .GetUserByIdentifier(noter);
            if (user == null)
                throw new UserNotExistException(noter);
            var movie = Container.Resolve<IMoviesProvider>()
                .GetMovieById(movieId);
            if (movie == null)
                throw new SeriesNotExistException(movieId);


            var movieLiked = Container.Resolve<IMovieLikedAdderProvider>(GetUserParameter(user))
                .GetMovie(movie);
            var userElementNote = noteElementId == null
                ? Container.Resolve<IFilmItemLikedFactory>().Create(degree, pattern, type)
                : Container.Resolve<IItemLikedFinder>(ItemLikedFinderType.UserMovieItem.ToString(),
                        GetUserParameter(user))
                    .Find(movie.Link, (Guid) noteElementId);
            // Set here for both branches so that re-noting an existing item also takes the new
            // degree.
            userElementNote.Degree = degree;
            // The user-side copy is attached to the user's liked movie and the user is saved
            // before the movie-side copy is touched.
            Container.Resolve<IFilmLikedItemAdder>().Build(movieLiked, userElementNote);
            Container.Resolve<IUserUpdater>().UpdateUser(user);

            var categoryNote = Container.Resolve<IFilmCategoryEvaluatedAddProvider>()
                .Build(movie, type);
            // Reuses the movie-side item whose Id equals the user note's Id, or creates one with
            // that same Id, so the two copies stay linked. For example, re-noting item X with
            // degree 4 finds the movie-side item X, and the next line overwrites its Note with 4.
            var noterItem = categoryNote.Items?.FirstOrDefault(a => a.Id == userElementNote.Id.Value) ??
                            Container.Resolve<IEvaluateItemFactory>().Create(userElementNote.Id.Value, degree, noter);
            noterItem.Note = degree;
            Container.Resolve<IFilmEvaluatedItemAdder>()
                .Build(categoryNote, noterItem);
            Container.Resolve<IMovieUpdater>(EntityUpdaterType.Normal.ToString())
                .Update(movie);
            // The activity id returned here is handed to the upload below so the uploaded file
            // refers to this activity.
            var activityId = UnityContainerCommon.GetContainer()
                .Resolve<INoteOnMovieCategoryActivityUpdater>(GetUserParameter(user))
                .Add(movie.Id, userElementNote.Id.Value, user.Id);
            // The task is neither awaited nor stored, so Note returns without waiting for the
            // upload, and an exception thrown by Upload does not reach the caller.
            Task.Run(async () =>
            {
                await Task.Yield();
                Container.Resolve<IUserCategoryMovieNoteFileHandler>(GetLoggerParam())
                    .Upload(noter, movie.Id, userElementNote.Id.Value, activityId);
            });
            return userElementNote;
        }

        /// <summary>
        /// Sets description as the Comment of both copies of an existing note, then records an
        /// activity and starts an upload as Note does. The user is saved before the movie-side
        /// lookups, so if those lookups throw, the user-side comment is already persisted.
        /// </summary>
        public override void AddDescriptionToNote(string identifier, string entityId, Guid elementId,
            string description)
        {
            if (!Utility.IsObjectId(identifier))
                throw new NotSupportedException("identifier");
            var user = Container.Resolve<IUserProvider>()
                .GetUserByIdentifier(identifier);
            if (user == null)
                throw new UserNotExistException(identifier);
            var movie = Container.Resolve<IMoviesProvider>()
                .GetMovieById(entityId);
            if (movie == null)
                throw new MovieNotExistException(entityId);

            // The user-side note is looked up by the user, the movie id and elementId, and the
            // movie-side copy below is then reached through this note's Type.
            var userElementNote = Container.Resolve<IUserMovieItemFinder>()
                .Find(user, movie.Id, elementId);
            if (userElementNote == null)
                throw new Exception($"impossible to find note {elementId} for movie {entityId}");
            userElementNote.Comment = description;

            Container.Resolve<IUserUpdater>()
                .UpdateUser(user);
            // The category is chosen by the type of the user's note, so a note whose category list
            // is absent on the movie ends in an exception after the user was saved.
            var noteCategory = movie.LocalCritics.EvaluateElements.FirstOrDefault(a => a.Type == userElementNote.Type);
            if (noteCategory == null)
                throw new Exception(
                    $"impossible to find {typeof(EvaluatedElement)} of type  {userElementNote.Type} for movie {entityId}");
            // Matching on elementId works because both copies share one Id, as set up in Note.
            var note = noteCategory.Items?.FirstOrDefault(a => a.Id == elementId);
            if (note == null)
                throw new Exception(
                    $"impossible to find note for {identifier} in  movie {entityId}");
            note.Comment = description;
            Container.Resolve<IMovieUpdater>(EntityUpdaterType.Normal.ToString())
                .Update(movie);
            // Uses the same activity updater as Note, so a description change produces a new note
            // activity and a new upload.
            var activityId = UnityContainerCommon.GetContainer()
                .Resolve<INoteOnMovieCategoryActivityUpdater>(GetUserParameter(user))
                .Add(movie.Id, userElementNote.Id.Value, user.Id);
            Task.Run(async () =>
            {
                await Task.Yield();
                Container.Resolve<IUserCategoryMovieNoteFileHandler>(GetLoggerParam())
                    .Upload(identifier, movie.Id, userElementNote.Id.Value, activityId);
            });
        }

        /// <summary>
        /// Applies or withdraws a like by liker on the movie-side note and on the user-side copy.
        /// The like activity is added when toLike is true and removed when it is false.
        /// </summary>
        public override void LikeNote(string entityId, Guid elementId, string liker, bool toLike)
        {
            if (!Utility.IsObjectId(liker))
                throw new NotSupportedException("liker");
            // One builder instance is reused for both copies so the same like operation is applied
            // to each.
            var elementLikeBuilder = Container.Resolve<IElementLikeBuilder>();
            var user = Container.Resolve<IUserProvider>()
                .GetUserByIdentifier(liker);
            if (user == null)
                throw new UserNotExistException(liker);
            var movie = Container.Resolve<IMoviesProvider>()
                .GetMovieById(entityId);
            if (movie == null)
                throw new MovieNotExistException(entityId);

            // The found note supplies both the Id and the Type used later to locate the user-side
            // copy.
            var categoryNote = Container.Resolve<IEvaluatedItemFinder>()
                .GetResponse(movie.LocalCritics, elementId);
            if (categoryNote == null)
                throw new Exception($"element category note {elementId} for movie does longer exist");
            elementLikeBuilder.BuildLike(categoryNote, liker, toLike);
            // The movie is saved before the user-side copy is looked up, so if that lookup throws,
            // the movie-side like stays persisted.
            Container.Resolve<IMovieUpdater>(EntityUpdaterType.Normal.ToString())
                .Update(movie);

            // The user-side copy is searched in the liked-movie record of the liker, the user
            // resolved from liker.
            var movieLiked = Container.Resolve<IMovieLikedAdderProvider>(GetUserParameter(user))
                .GetMovie(movie);
            var userNote = Container.Resolve<IFilmCategoryNoteAdderProvider>()
                .GetItem(movieLiked, categoryNote.Id.Value, categoryNote.Type);
            if (userNote == null)
                throw new Exception($"roleLiked {elementId} for movie {entityId}  does longer exist");
            elementLikeBuilder.BuildLike(userNote, liker, toLike);
            Container.Resolve<IUserUpdater>()
                .UpdateUser(user);
            // The activity is tied to categoryNote.Noter on add, while removal is keyed only by
            // element, liker and the Category noter type.
            if (toLike)
                Container.Resolve<ILikeOnCategoryNoteActivityUpdater>(GetUserParameter(user))
                    .Add(movie.Id, elementId, liker, categoryNote.Noter);
            else
                Container.Resolve<ILikeOnCategoryNoteActivityUpdater>(GetUserParameter(user))
                    .Remove(elementId, liker, ElementNoterType.Category);
        }

        /// <summary>
        /// Adds a new comment to a note and returns it. A single comment object is attached to both
        /// the movie-side note and the user-side copy, so both carry the same comment Id, which
        /// later removal and like lookups depend on.
        /// </summary>
        public override LocalComment AddCommentToNote(string entityId, Guid elementId, string commentator,
            string comment)
        {
            if (!Utility.IsObjectId(commentator))
                throw new NotSupportedException("commentator");
            var elementCommentBuilder = Container.Resolve<IElementCommentBuilder>();
            var user = Container.Resolve<IUserProvider>()
                .GetUserByIdentifier(commentator);
            if (user == null)
                throw new UserNotExistException(commentator);
            var movie = Container.Resolve<IMoviesProvider>()
                .GetMovieById(entityId);
            if (movie == null)
                throw new MovieNotExistException(entityId);

            // FindCategoryNote supplies the note that receives the comment, and GetResponse below
            // is called only to read the note's Type for the user-side lookup.
            var categoryNote = Container.Resolve<IEvaluatedItemFinder>()
                .FindCategoryNote(movie.LocalCritics, elementId);
            if (categoryNote == null)
                throw new Exception($"element category note {elementId} for movie does longer exist");
            var movieComment = Container.Resolve<ICommentFactory>()
                .CreateComment(commentator, comment);
            elementCommentBuilder.AddComment(categoryNote, movieComment);
            Container.Resolve<IMovieUpdater>(EntityUpdaterType.Normal.ToString())
                .Update(movie);

            var movieLiked = Container.Resolve<IMovieLikedAdderProvider>(GetUserParameter(user))
                .GetMovie(movie);
            var categoryNoteResponse = Container.Resolve<IEvaluatedItemFinder>()
                .GetResponse(movie.LocalCritics, elementId);
            // The user-side copy is searched in the commentator's liked-movie record, and a
            // missing copy throws after the movie-side comment is already saved.
            var criticOwner = Container.Resolve<IFilmCategoryNoteAdderProvider>()
                .GetItem(movieLiked, categoryNote.Id.Value, categoryNoteResponse.Type);
            if (criticOwner == null)
                throw new Exception($"categoryNote {elementId} for movie {entityId}  does longer exist");
            elementCommentBuilder.AddComment(criticOwner, movieComment);
            Container.Resolve<IUserUpdater>()
                .UpdateUser(user);
            // The activity links the comment to the note copy's Id and to the note's original
            // noter, so the noter can be told about the comment.
            UnityContainerCommon.GetContainer()
                .Resolve<ICommentOnCategoryNoteUpdater>(GetUserParameter(user))
                .Add(movieComment.Id, movie.Id, criticOwner.Id.Value, movieComment.Commentator, categoryNote.Noter);
            return movieComment;
        }

        /// <summary>
        /// Deletes a comment from a note without any identifier check. The commentator is read from
        /// the stored comment itself, and an unknown commentId returns quietly, so repeating a
        /// removal has no effect.
        /// </summary>
        public override void RemoveCommentFromNote(string entityId, Guid elementId, Guid commentId)
        {
            var movie = Container.Resolve<IMoviesProvider>()
                .GetMovieById(entityId);
            if (movie == null)
                throw new MovieNotExistException(entityId);

            var categoryNote = Container.Resolve<IEvaluatedItemFinder>()
                .FindCategoryNote(movie.LocalCritics, elementId);
            if (categoryNote == null)
                throw new Exception($"element category note {elementId} for movie does longer exist");


            var movieComment = categoryNote.Comments?.FirstOrDefault(a => a.Id == commentId);
            if (movieComment == null)
                return;
            var elementCommentBuilder = Container.Resolve<IElementCommentBuilder>();
            // The movie-side removal is saved before the user side is handled, so it persists
            // whether or not the commentator still has the movie.
            elementCommentBuilder.RemoveComment(categoryNote, movieComment.Id);

            Container.Resolve<IMovieUpdater>(EntityUpdaterType.Normal.ToString())
                .Update(movie);

            var user = Container.Resolve<IUserProvider>()
                .GetUserByIdentifier(movieComment.Commentator);
            // The user-side copy is removed only when the commentator still exists and has this
            // movie in their liked movies. Otherwise only the movie side changes, and no user is
            // saved.
            var movieLike = user?.Movies.Elements.FirstOrDefault(a => a.Movie?.Id == entityId);
            if (movieLike != null)
            {
                var userNote =
                    movieLike.LocalCritics?.Elements?.FirstOrDefault(a => a.Id == categoryNote.Id);
                if (userNote != null)
                    elementCommentBuilder.RemoveComment(userNote, movieComment.Id);
                Container.Resolve<IUserUpdater>()
                    .UpdateUser(user);
            }

            // The commentator is loaded a second time only to scope the activity updater that
            // removes the comment activity by commentId.
            var commentator = Container.Resolve<IUserProvider>()
                .GetUserByIdentifier(movieComment.Commentator);
            UnityContainerCommon.GetContainer()
                .Resolve<ICommentOnCategoryNoteUpdater>(GetUserParameter(commentator))
                .Remove(commentId);
        }

        /// <summary>
        /// Applies or withdraws a like by liker on a comment of a note, first on the movie side and
        /// then on the matching comment in the liker's user-side note copy. No activity is
        /// recorded.
        /// </summary>
        public override void LikeComment(string entityId, Guid elementId, Guid commentId, string liker, bool tolike)
        {
            if (!Utility.IsObjectId(liker))
                throw new NotSupportedException("liker");
            var movie = Container.Resolve<IMoviesProvider>()
                .GetMovieById(entityId);
            if (movie == null)
                throw new SeriesNotExistException(entityId);

            var user = Container.Resolve<IUserProvider>()
                .GetUserByIdentifier(liker);
            if (user == null)
                throw new UserNotExistException(liker);
            var filmCategoryNote = Container.Resolve<IEvaluatedItemFinder>()
                .FindCategoryNote(movie.LocalCritics, elementId);
            if (filmCategoryNote == null)
                throw new Exception($"element category note {elementId} for movie does longer exist");
            // A comment that cannot be found raises CommentMovieRoleNoteCriticNotExistException
            // with the note, movie and comment ids.
            var comment = Container.Resolve<ICommentRecursiveFinder>()
                .Find(filmCategoryNote, commentId);
            if (comment == null)
                throw new CommentMovieRoleNoteCriticNotExistException(elementId.ToString(), entityId,
                    commentId.ToString());
            var elementLikeBuilder = Container.Resolve<IElementLikeBuilder>();
            elementLikeBuilder.BuildLike(comment, liker, tolike);
            Container.Resolve<IMovieUpdater>(EntityUpdaterType.Normal.ToString())
                .Update(movie);

            var movieLiked = Container.Resolve<IMovieLikedAdderProvider>(GetUserParameter(user))
                .GetMovie(movie);
            var categoryNoteResponse = Container.Resolve<IEvaluatedItemFinder>()
                .GetResponse(movie.LocalCritics, elementId);
            var criticOwner = Container.Resolve<IFilmCategoryNoteAdderProvider>()
                .GetItem(movieLiked, filmCategoryNote.Id.Value, categoryNoteResponse.Type);
            // Maps the movie-side comment to its counterpart in the user-side note copy so the
            // same like is applied there.
            var userComment = Container.Resolve<ICommentAdderProvider>()
                .GetComment(criticOwner, comment);
            elementLikeBuilder.BuildLike(userComment, liker, tolike);
            Container.Resolve<IUserUpdater>()
                .UpdateUser(user);
        }

        /// <summary>
        /// Adds a reply under an existing comment of a note and returns the reply. On the movie
        /// side the reply goes under the parent comment. On the user side it is added straight to
        /// the commentator's note copy. No activity is recorded.
        /// </summary>
        public override LocalComment AddCommentToComment(string entityId, Guid elementId, Guid commentId,
            string commentator, string comment)
        {
            if (!Utility.IsObjectId(commentator))
                throw new NotSupportedException("commentator");
            var movie = Container.Resolve<IMoviesProvider>()
                .GetMovieById(entityId);
            if (movie == null)
                throw new MovieNotExistException(entityId);
            var categoryNote = Container.Resolve<IEvaluatedItemFinder>()
                .FindCategoryNote(movie.LocalCritics, elementId);
            if (categoryNote == null)
                throw new Exception($"element category note {elementId} for movie does longer exist");

            var user = Container.Resolve<IUserProvider>()
                .GetUserByIdentifier(commentator);
            if (user == null)
                throw new UserNotExistException(commentator);

            // The reply is created before the parent is looked up, so if the parent is missing,
            // the thrown exception discards it and nothing is saved.
            var movieComment = Container.Resolve<ICommentFactory>()
                .CreateComment(commentator, comment);
            var elementCommentBuilder = Container.Resolve<IElementCommentBuilder>();
            var givenComment = Container.Resolve<ICommentRecursiveFinder>()
                .Find(categoryNote, commentId);
            if (givenComment == null)
                throw new CommentMovieRoleNoteCriticNotExistException(elementId.ToString(), entityId,
                    commentId.ToString());
            // Only this movie-side change and the user change below are saved, and in that order,
            // movie first.
            elementCommentBuilder.AddComment(givenComment, movieComment);
            Container.Resolve<IMovieUpdater>(EntityUpdaterType.Normal.ToString())
                .Update(movie);

            var movieLiked = Container.Resolve<IMovieLikedAdderProvider>(GetUserParameter(user))
                .GetMovie(movie);
            var categoryNoteResponse = Container.Resolve<IEvaluatedItemFinder>()
                .GetResponse(movie.LocalCritics, elementId);
            var criticOwner = Container.Resolve<IFilmCategoryNoteAdderProvider>()
                .GetItem(movieLiked, categoryNote.Id.Value, categoryNoteResponse.Type);
            Container.Resolve<IElementCommentBuilder>()
                .AddComment(criticOwner, movieComment);
            Container.Resolve<IUserUpdater>()
                .UpdateUser(user);
            return movieComment;
        }

        /// <summary>
        /// Removes a reply from its parent comment on the movie side and from the commentator's
        /// note copy on the user side, then saves the user and the movie last. An unknown reply id
        /// returns before anything changes.
        /// </summary>
        public override void RemoveCommentFromComment(string entityId, Guid elementId, Guid commentParentId,
            Guid commentId)
        {
            var movie = Container.Resolve<IMoviesProvider>()
                .GetMovieById(entityId);
            if (movie == null)
                throw new MovieNotExistException(entityId);

            var categoryNote = Container.Resolve<IEvaluatedItemFinder>()
                .FindCategoryNote(movie.LocalCritics, elementId);
            if (categoryNote == null)
                throw new Exception($"element category note {elementId} for movie does longer exist");

            var givenComment = Container.Resolve<ICommentRecursiveFinder>()
                .Find(categoryNote, commentParentId);
            if (givenComment == null)
                throw new CommentMovieRoleNoteCriticNotExistException(elementId.ToString(), entityId,
                    commentParentId.ToString());
            // The reply is looked up only among the parent's direct Comments, while the parent
            // itself is found through ICommentRecursiveFinder.
            var movieComment = givenComment.Comments?.FirstOrDefault(a => a.Id == commentId);
            if (movieComment == null)
                return;
            var elementCommentBuilder = Container.Resolve<IElementCommentBuilder>();
            elementCommentBuilder.RemoveComment(givenComment, commentId);

            var user = Container.Resolve<IUserProvider>()
                .GetUserByIdentifier(movieComment.Commentator);
            // The commentator comes from the stored reply, and the user-side removal happens only
            // when that user still has this movie.
            var movieLike = user?.Movies.Elements.FirstOrDefault(a => a.Movie?.Id == entityId);
            if (movieLike != null)
            {
                var userNote =
                    movieLike.LocalCritics?.Elements?.FirstOrDefault(a => a.Id == categoryNote.Id);
                elementCommentBuilder.RemoveComment(userNote, movieComment.Id);
            }

            Container.Resolve<IUserUpdater>()
                .UpdateUser(user);
            Container.Resolve<IMovieUpdater>(EntityUpdaterType.Normal.ToString())
                .Update(movie);
        }

        /// <summary>
        /// Wraps the user in a Unity ParameterOverride named "user", so any resolved type whose
        /// constructor has a parameter named user receives this object.
        /// </summary>
        private static ParameterOverride GetUserParameter(object user)
        {
            return new ParameterOverride("user", user);
        }
    }
}
