/*
 * Records a user's rating of an actor's role in a movie, and maintains the likes and threaded
 * comments on those role notes. Each public method resolves its services from Container at call
 * time. Most first check the acting user's identifier and load the movie, then find the role note
 * among movie.Actors, change it and save the movie. They then make the same change on a user's own
 * copy of the movie note and save that user. Services scoped to a user receive it through a "user"
 * parameter override. Note and AddDescriptionToNote also start a background file upload once the
 * activity is recorded.
 */
using System;
using System.Collections.Generic;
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
using Common.SharedObject.PersonBases;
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
    /// Role-note operations for actors: every override looks up and edits the role notes held in
    /// movie.Actors, not other element kinds.
    /// </summary>
    public class MovieActorNoter : MovieElementNoter, IMovieActorNoter
    {
        public MovieActorNoter(ILogger logger) : base(logger)
        {
        }

        /// <summary>
        /// Creates or updates the noter's rating of one actor and returns the user-side role note.
        /// The actor is matched by actorLink; elementId is not read here. The user copy is built
        /// and saved first, then the movie-side item is built from that copy's Id, so both copies
        /// carry the same Guid. Throws for a malformed noter, an unknown user, an unknown movie or
        /// an actor link absent from the movie.
        /// </summary>
        public ElementBaseLiked Note(string noter, string entityId, Guid? elementId, double degree, string actorLink)
        {
            // The noter must be an object-id string; anything else is rejected before any lookup
            // or write.
            if (!Utility.IsObjectId(noter)) { throw new NotSupportedException("noter"); }

            var user = Container.Resolve<IUserProvider>().GetUserByIdentifier(noter);
            if (user == null) { throw new UserNotExistException(noter); }

            var movie = Container.Resolve<IMoviesProvider>().GetMovieById(entityId);
            if (movie == null) { throw new MovieNotExistException(entityId); }

            // If Actors is null, the null-conditional yields null, which leads to the exception
            // below just as a missing link does. Links are compared with exact string equality.
            var actor = movie.Actors?.FirstOrDefault(a => a.Link == actorLink);
            if (actor == null) { throw new Exception(string.Format("actor {0} for  movie {1} does longer exist", actorLink, entityId)); }

            // The override passes this user to the provider, so GetMovie returns this user's entry
            // for the movie rather than another user's.
            var userMovieNote = Container.Resolve<IMovieLikedAdderProvider>(GetUserParameter(user)).GetMovie(movie);

            // userRoleNote.Id is later read with .Value, which throws InvalidOperationException if
            // the provider returns a note whose Id is unset.
            var userRoleNote = Container.Resolve<IFilmRoleNoteAdderProvider>().GetRoleLikedWithCreation(userMovieNote, actor);
            userRoleNote.Degree = degree;
            // Build and Degree only change objects in memory; UpdateUser must run after them or
            // the new degree is not saved with the user.
            Container.Resolve<IRoleLikedItemAdder>().Build(userMovieNote, userRoleNote);
            Container.Resolve<IUserUpdater>().UpdateUser(user);

            // Uses userRoleNote.Id as the movie-side item's id. The other methods look the note up
            // by that id in movie.Actors and then reach the user copy with it.
            Container.Resolve<IFilmActorEvaluatedItemAdder>().Build(userRoleNote.Id.Value, actor, degree, noter);
            Container.Resolve<IMovieUpdater>(EntityUpdaterType.Normal.ToString()).Update(movie);
            // The returned activity id is captured by the upload closure below, so the activity
            // must be added before the task starts.
            var activityId = Container.Resolve<INoteOnMovieRoleUpdater>(GetUserParameter(user)).Add(movie.Id, userRoleNote.Id.Value, user.Id);

            // The task is not awaited: the method returns before the upload ends, and an exception
            // thrown inside it never reaches the caller.
            Task.Run(async () =>
            {
                await Task.Yield();
                Container.Resolve<IUserRoleMovieNoteFileHandler>(GetLoggerParam()).Upload(noter, movie.Id, userRoleNote.Id.Value, activityId);
            });
            return userRoleNote;
        }

        /// <summary>
        /// Sets the description as Comment on both the movie-side role note and the noter's own
        /// copy, saving the movie before the user. The note is found by elementId, not by actor
        /// link.
        /// </summary>
        public override void AddDescriptionToNote(string noter, string entityId, Guid elementId, string description)
        {
            if (!Utility.IsObjectId(noter)) { throw new NotSupportedException("noter"); }

            var user = Container.Resolve<IUserProvider>().GetUserByIdentifier(noter);
            if (user == null) { throw new UserNotExistException(noter); }

            var movie = Container.Resolve<IMoviesProvider>().GetMovieById(entityId);
            if (movie == null) { throw new MovieNotExistException(entityId); }

            // Searches the role notes under every actor of the movie for elementId; null means no
            // actor holds that note.
            var localRoleNote = Container.Resolve<IEvaluatedItemFinder>().FindRoleNote(movie.Actors, elementId);
            if (localRoleNote == null) { throw new MovieRoleNoteNotExistException(elementId.ToString(), entityId); }

            localRoleNote.Comment = description;
            Container.Resolve<IMovieUpdater>(EntityUpdaterType.Normal.ToString()).Update(movie);


            //Update actor on UserMovieNote
            var userMovieLiked = Container.Resolve<IMovieLikedAdderProvider>(GetUserParameter(user)).GetMovie(movie);
            // GetResponse returns the actor entry that holds the note; only its Person is used, to
            // tell the user-side lookup which actor the role belongs to.
            var localRoleNoteResponse = Container.Resolve<IEvaluatedItemFinder>().GetResponse(movie.Actors, elementId);
            // The ActorBase carries only the person Id; GetRoleLiked receives no other actor data
            // from this call.
            var userRoleNote = Container.Resolve<IFilmRoleNoteAdderProvider>().GetRoleLiked(userMovieLiked, localRoleNote.Id.Value, new ActorBase { Id = localRoleNoteResponse.Person.Id });
            userRoleNote.Comment = description;
            Container.Resolve<IUserUpdater>().UpdateUser(user);
            // Each description change adds another activity through the same updater that Note
            // uses.
            var activityId = Container.Resolve<INoteOnMovieRoleUpdater>(GetUserParameter(user)).Add(movie.Id, localRoleNote.Id.Value, user.Id);

            Task.Run(async () =>
            {
                await Task.Yield();
                Container.Resolve<IUserRoleMovieNoteFileHandler>(GetLoggerParam()).Upload(noter, movie.Id, localRoleNote.Id.Value, activityId);
            });
        }

        /// <summary>
        /// Sets or clears the liker's like on a role note, first on the movie and then on the
        /// liker's own copy of the note (not the noter's). A like adds an activity addressed to the
        /// note's Noter; an unlike removes it by elementId, liker and the Actor element type.
        /// </summary>
        public override void LikeNote(string entityId, Guid elementId, string liker, bool toLike)
        {
            if (!Utility.IsObjectId(liker)) { throw new NotSupportedException("liker"); }
            // One builder instance is applied to both copies so the like is recorded the same way
            // on each.
            var elementLikeBuilder = Container.Resolve<IElementLikeBuilder>();

            var userWhoLike = Container.Resolve<IUserProvider>().GetUserByIdentifier(liker);
            if (userWhoLike == null) { throw new UserNotExistException(liker); }

            var movie = Container.Resolve<IMoviesProvider>().GetMovieById(entityId);
            if (movie == null) { throw new MovieNotExistException(entityId); }

            var localNote = Container.Resolve<IEvaluatedItemFinder>().FindRoleNote(movie.Actors, elementId);
            if (localNote == null) { throw new MovieRoleNoteNotExistException(elementId.ToString(), entityId); }

            // toLike chooses between adding and removing the like; the same flag drives the
            // activity branch below.
            elementLikeBuilder.BuildLike(localNote, liker, toLike);
            Container.Resolve<IMovieUpdater>(EntityUpdaterType.Normal.ToString()).Update(movie);

            //Update actor on UserMovieNote
            var userMovieLiked = Container.Resolve<IMovieLikedAdderProvider>(GetUserParameter(userWhoLike)).GetMovie(movie);
            var localRoleNoteResponse = Container.Resolve<IEvaluatedItemFinder>().GetResponse(movie.Actors, elementId);
            var userRoleNote = Container.Resolve<IFilmRoleNoteAdderProvider>().GetRoleLiked(userMovieLiked, localNote.Id.Value, new ActorBase { Id = localRoleNoteResponse.Person.Id });
            elementLikeBuilder.BuildLike(userRoleNote, liker, toLike);
            Container.Resolve<IUserUpdater>().UpdateUser(userWhoLike);

            if (toLike)
            {
                Container.Resolve<ILikeOnMovieRoleNoteActivityUpdater>(GetUserParameter(userWhoLike)).Add(movie.Id, elementId ,liker, localNote.Noter);
            }
            else
            {
                Container.Resolve<ILikeOnMovieRoleNoteActivityUpdater>(GetUserParameter(userWhoLike)).Remove(elementId, liker, ElementNoterType.Actor);
            }
        }

        /// <summary>
        /// Adds a top-level comment to a role note and returns it. The same LocalComment instance
        /// goes onto the movie copy and the commentator's copy, so its Id matches in both. The
        /// activity records the comment id and addresses the note's Noter.
        /// </summary>
        public override LocalComment AddCommentToNote(string entityId, Guid elementId, string commentator, string comment)
        {
            if (!Utility.IsObjectId(commentator)) { throw new NotSupportedException("commentator"); }
            var iCommentBuilder = Container.Resolve<IElementCommentBuilder>();

            var userWhoComment = Container.Resolve<IUserProvider>().GetUserByIdentifier(commentator);
            if (userWhoComment == null) { throw new UserNotExistException(commentator); }

            var movie = Container.Resolve<IMoviesProvider>().GetMovieById(entityId);
            if (movie == null) { throw new MovieNotExistException(entityId); }

            var localRoleNote = Container.Resolve<IEvaluatedItemFinder>().FindRoleNote(movie.Actors, elementId);
            if (localRoleNote == null) { throw new MovieRoleNoteNotExistException(elementId.ToString(), entityId); }

            // The factory sets the comment's Id and Commentator. The activity call below reads
            // both, and later removals match on that Id.
            var localComment = Container.Resolve<ICommentFactory>().CreateComment(commentator, comment);
            iCommentBuilder.AddComment(localRoleNote, localComment);
            Container.Resolve<IMovieUpdater>(EntityUpdaterType.Normal.ToString()).Update(movie);

            //Update actor on UserMovieNote
            var userMovieLiked = Container.Resolve<IMovieLikedAdderProvider>(GetUserParameter(userWhoComment)).GetMovie(movie);
            var localRoleNoteResponse = Container.Resolve<IEvaluatedItemFinder>().GetResponse(movie.Actors, elementId);
            var userRoleNote = Container.Resolve<IFilmRoleNoteAdderProvider>().GetRoleLiked(userMovieLiked, localRoleNote.Id.Value, new ActorBase { Id = localRoleNoteResponse.Person.Id }); 
            iCommentBuilder.AddComment(userRoleNote, localComment);
            Container.Resolve<IUserUpdater>().UpdateUser(userWhoComment);
            Container.Resolve<ICommentOnMovieRoleNoteUpdater>(GetUserParameter(userWhoComment)).Add(localComment.Id, movie.Id, localRoleNote.Id.Value, localComment.Commentator, localRoleNote.Noter);

            return localComment;
        }

        /// <summary>
        /// Removes a top-level comment from a role note. No caller identity is checked here. Only
        /// direct children of the note are searched, and a missing comment ends the call silently,
        /// so repeating it does nothing. The movie is saved before the commentator's copy is
        /// cleaned up.
        /// </summary>
        public override void RemoveCommentFromNote(string entityId, Guid elementId, Guid commentId)
        {
            var movie = Container.Resolve<IMoviesProvider>().GetMovieById(entityId);
            if (movie == null) { throw new MovieNotExistException(entityId); }

            var localRoleNote = Container.Resolve<IEvaluatedItemFinder>().FindRoleNote(movie.Actors, elementId);
            if (localRoleNote == null) { throw new MovieRoleNoteNotExistException(elementId.ToString(), entityId); }

            // Comments may be null; the null-conditional then treats it as not found and returns.
            var localComment = localRoleNote.Comments?.FirstOrDefault(a => a.Id == commentId);
            if (localComment == null) { return; }

            var iCommentBuilder = Container.Resolve<IElementCommentBuilder>();
            iCommentBuilder.RemoveComment(localRoleNote, localComment.Id);
            Container.Resolve<IMovieUpdater>(EntityUpdaterType.Normal.ToString()).Update(movie);

            //Update actor on UserMovieNote
            var commentUser = Container.Resolve<IUserProvider>().GetUserByIdentifier(localComment.Commentator);
            // A null commentUser skips the user-side cleanup. Their movie entry is matched by
            // movie id, and Movies.Elements is dereferenced without a null check.
            var commentUserMovie = commentUser?.Movies.Elements.FirstOrDefault(a => a.Movie?.Id == entityId);
            if (commentUserMovie != null)
            {
                var localRoleNoteResponse = Container.Resolve<IEvaluatedItemFinder>().GetResponse(movie.Actors, elementId);
                // The commentator's role entry is matched by actor Link here, not by note id.
                var commentUserMovieRoleNote = commentUserMovie.Roles?.FirstOrDefault(a => a.Actor?.Link == localRoleNoteResponse.Person.Link);
                if (commentUserMovieRoleNote != null)
                {
                    iCommentBuilder.RemoveComment(commentUserMovieRoleNote, localComment.Id);
                }
                // The commentator is saved whenever their movie entry exists, even if no matching
                // role was found in it.
                Container.Resolve<IUserUpdater>().UpdateUser(commentUser);
            }

            // The commentator is loaded again only to supply the user override for the updater,
            // which removes the activity by commentId.
            var user = Container.Resolve<IUserProvider>().GetUserByIdentifier(localComment.Commentator);
            Container.Resolve<ICommentOnMovieRoleNoteUpdater>(GetUserParameter(user)).Remove(commentId);
        }

        /// <summary>
        /// Sets or clears a like on a comment at any depth under a role note, because the recursive
        /// finder searches nested replies. The user-side change goes to the liker's copy of the
        /// comment, which is reached through their own role note. No activity is recorded.
        /// </summary>
        public override void LikeComment(string entityId, Guid elementId, Guid commentId, string liker, bool tolike)
        {
            if (!Utility.IsObjectId(liker)) { throw new NotSupportedException("liker"); }

            var movie = Container.Resolve<IMoviesProvider>().GetMovieById(entityId);
            if (movie == null) { throw new SeriesNotExistException(entityId); }

            var userWhoLike = Container.Resolve<IUserProvider>().GetUserByIdentifier(liker);
            if (userWhoLike == null) { throw new UserNotExistException(liker); }


            var localRoleNote = Container.Resolve<IEvaluatedItemFinder>().FindRoleNote(movie.Actors, elementId);
            if (localRoleNote == null) { throw new MovieRoleNoteNotExistException(elementId.ToString(), entityId); }

            // Searches the whole reply tree under the role note; a missing comment throws rather
            // than returning silently as the remove methods do.
            var localComment = Container.Resolve<ICommentRecursiveFinder>().Find(localRoleNote, commentId);
            if (localComment == null) { throw new CommentMovieRoleNoteCriticNotExistException(elementId.ToString(), entityId, commentId.ToString()); }

            var elementLikeBuilder = Container.Resolve<IElementLikeBuilder>();
            elementLikeBuilder.BuildLike(localComment, liker, tolike);
            Container.Resolve<IMovieUpdater>(EntityUpdaterType.Normal.ToString()).Update(movie);

            //Update actor on UserMovieNote
            var userMovieLiked = Container.Resolve<IMovieLikedAdderProvider>(GetUserParameter(userWhoLike)).GetMovie(movie);
            var localRoleNoteResponse = Container.Resolve<IEvaluatedItemFinder>().GetResponse(movie.Actors, elementId);
            var userRoleNote = Container.Resolve<IFilmRoleNoteAdderProvider>().GetRoleLiked(userMovieLiked, localRoleNote.Id.Value, new ActorBase { Id = localRoleNoteResponse.Person.Id });
            // Gets the liker's copy of this comment under their role note; the like is then
            // applied to that copy.
            var userComment = Container.Resolve<ICommentAdderProvider>().GetComment(userRoleNote, localComment);
            elementLikeBuilder.BuildLike(userComment, liker, tolike);
            Container.Resolve<IUserUpdater>().UpdateUser(userWhoLike);
        }

        /// <summary>
        /// Adds a reply under an existing comment at any depth and returns it. On the movie the
        /// reply goes under the parent comment. On the commentator's side it is added straight onto
        /// their role note, through the same AddComment call. No activity is recorded.
        /// </summary>
        public override LocalComment AddCommentToComment(string entityId, Guid elementId, Guid commentId, string commentator, string comment)
        {
            if (!Utility.IsObjectId(commentator)) { throw new NotSupportedException("commentator"); }

            var movie = Container.Resolve<IMoviesProvider>().GetMovieById(entityId);
            if (movie == null) { throw new MovieNotExistException(entityId); }

            var localRoleNote = Container.Resolve<IEvaluatedItemFinder>().FindRoleNote(movie.Actors, elementId);
            if (localRoleNote == null) { throw new MovieRoleNoteNotExistException(elementId.ToString(), entityId); }

            var commentUser = Container.Resolve<IUserProvider>().GetUserByIdentifier(commentator);
            if (commentUser == null) { throw new UserNotExistException(commentator); }

            // The reply is created before the parent lookup; if the parent is missing, the
            // exception below discards it before anything is saved.
            var localComment = Container.Resolve<ICommentFactory>().CreateComment(commentator, comment);

            var iCommentBuilder = Container.Resolve<IElementCommentBuilder>();
            var localCommentCommentToComment = Container.Resolve<ICommentRecursiveFinder>().Find(localRoleNote, commentId);
            if (localCommentCommentToComment == null) { throw new CommentMovieRoleNoteCriticNotExistException(elementId.ToString(), entityId, commentId.ToString()); }
            iCommentBuilder.AddComment(localCommentCommentToComment, localComment);
            Container.Resolve<IMovieUpdater>(EntityUpdaterType.Normal.ToString()).Update(movie);

            //Update actor on UserMovieNote
            var userMovieLiked = Container.Resolve<IMovieLikedAdderProvider>(GetUserParameter(commentUser)).GetMovie(movie);
            var localRoleNoteResponse = Container.Resolve<IEvaluatedItemFinder>().GetResponse(movie.Actors, elementId);
            var userRoleNote = Container.Resolve<IFilmRoleNoteAdderProvider>().GetRoleLiked(userMovieLiked, localRoleNote.Id.Value, new ActorBase { Id = localRoleNoteResponse.Person.Id });
            Container.Resolve<IElementCommentBuilder>().AddComment(userRoleNote, localComment);
            Container.Resolve<IUserUpdater>().UpdateUser(commentUser);

            return localComment;
        }

        /// <summary>
        /// Removes a direct reply from a parent comment found at any depth. A missing parent
        /// throws, while a missing reply returns silently. Unlike the other methods, the
        /// commentator is saved before the movie.
        /// </summary>
        public override void RemoveCommentFromComment(string entityId, Guid elementId, Guid commentParentId, Guid commentId)
        {
            var movie = Container.Resolve<IMoviesProvider>().GetMovieById(entityId);
            if (movie == null) { throw new MovieNotExistException(entityId); }
            var localRoleNote = Container.Resolve<IEvaluatedItemFinder>().FindRoleNote(movie.Actors, elementId);
            if (localRoleNote == null) { throw new MovieRoleNoteNotExistException(elementId.ToString(), entityId); }

            var localCommentCommentParent = Container.Resolve<ICommentRecursiveFinder>().Find(localRoleNote, commentParentId);
            if (localCommentCommentParent == null) { throw new CommentMovieRoleNoteCriticNotExistException(elementId.ToString(), entityId, commentParentId.ToString()); }
            var localComment = localCommentCommentParent.Comments?.FirstOrDefault(a => a.Id == commentId);
            if (localComment == null) { return; }

            var iCommentBuilder = Container.Resolve<IElementCommentBuilder>();
            iCommentBuilder.RemoveComment(localCommentCommentParent, commentId);


            //Update actor on UserMovieNote
            var commentUser = Container.Resolve<IUserProvider>().GetUserByIdentifier(localComment.Commentator);
            var commentUserMovie = commentUser?.Movies.Elements.FirstOrDefault(a => a.Movie?.Id == entityId);
            if (commentUserMovie != null)
            {
                var localRoleNoteResponse = Container.Resolve<IEvaluatedItemFinder>().GetResponse(movie.Actors, elementId);
                // The commentator's role entry is matched here by actor Id, which is the same
                // value the other user-side lookups pass in ActorBase.
                var commentUserMovieRoleNote = commentUserMovie.Roles?.FirstOrDefault(a => a.Actor?.Id == localRoleNoteResponse.Person.Id);
                if (commentUserMovieRoleNote != null)
                {
                    iCommentBuilder.RemoveComment(commentUserMovieRoleNote, localComment.Id);
                }
            }
            // Runs whether or not the commentator's movie entry was found, and also when the user
            // lookup returned null.
            Container.Resolve<IUserUpdater>().UpdateUser(commentUser);
            Container.Resolve<IMovieUpdater>(EntityUpdaterType.Normal.ToString()).Update(movie);
        }

        /// <summary>
        /// Wraps the user as a Unity ParameterOverride, so a constructor parameter named "user"
        /// receives it when the service is resolved; it is typed object so any user type fits.
        /// </summary>
        private static ParameterOverride GetUserParameter(object user)
        {
            return new ParameterOverride("user", user);
        }
    }
}
