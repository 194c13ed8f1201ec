/*
 * Exercises movie notes end to end against the database, through the services resolved from the
 * shared Unity container. Each test first inserts a fresh movie with NewMovie and creates users
 * with the NewUser helper imported from EpisodeNoteTests. It then notes, describes, likes and
 * comments through the noters, and reads the movie, the user and the activity collection back to
 * check that every copy changed. The last test checks which exception each kind of unknown id or
 * input raises.
 */
using System;
using System.Linq;
using Common.Containers;
using Common.Core.Activities.Models;
using Common.Core.Images.Providers;
using Common.Core.Images.Providers.Models;
using Common.Core.Note.Builders;
using Common.Exceptions;
using Common.Datas;
using Common.Datas.CollectionFactories.Activities;
using Common.Notes;
using Common.Providers.Movies;
using Common.Providers.Users;
using Common.SharedObject;
using Common.SharedObject.Cinemas;
using Common.SharedObject.Conversations;
using Common.SharedObject.PersonBases;
using MongoDB.Bson;
using Unity;
using Xunit;
using static Common.Tests.Notes.EpisodeNoteTests;

namespace Common.Tests.Notes
{
    public class MovieNoteTests
    {
        /// <summary>
        /// Builds a movie with one actor and inserts it, so each test works on its own document.
        /// The optional prepare callback runs before the insert, so anything it adds, such as
        /// photos or extra critics, is stored with the movie.
        /// </summary>
        private static Cinema NewMovie(Action<Cinema> prepare = null)
        {
            // The "N" format gives 32 hex digits with no hyphens, so every name and link built
            // from the tag is unique per call.
            var tag = Guid.NewGuid().ToString("N");
            var movie = new Cinema { Id = ObjectId.GenerateNewId().ToString(), Name = "M" + tag, Link = "/movie/" + tag };
            movie.Actors.Add(new Actor { Id = ObjectId.GenerateNewId().ToString(), FullName = "A" + tag, Link = "/person/" + tag });
            prepare?.Invoke(movie);
            MongoContext.Instance.CinemaFactory.Add(movie);
            return movie;
        }

        /// <summary>
        /// Runs the full life cycle of a category note: create it, describe it, like it, comment
        /// it, like the comment and answer it. It then checks the movie copy, the user copy and the
        /// activities, and finally undoes the social parts.
        /// </summary>
        [Fact]
        public void CategoryNoteIsNotedDescribedLikedAndCommented()
        {
            var container = UnityContainerCommon.GetContainer();
            var movie = NewMovie();
            var noter = NewUser();
            var other = NewUser();

            // A null note id creates a new note, here with a score of 4 on the Scenario category.
            // Passing an existing id instead updates that note, as the reader test shows.
            var note = container.Resolve<IMovieCategoryNoter>(Logger).Note(noter, movie.Id, null, 4, "p", EvaluateElementType.Scenario);
            // The element noter is resolved by name, so the same IMovieElementNoter interface
            // serves category notes here and actor notes when the name is ElementNoterType.Actor.
            var element = container.Resolve<IMovieElementNoter>(ElementNoterType.Category.ToString(), Logger);
            element.AddDescriptionToNote(noter, movie.Id, note.Id.Value, "desc");
            element.LikeNote(movie.Id, note.Id.Value, other, true);
            var comment = element.AddCommentToNote(movie.Id, note.Id.Value, other, "c1");
            // The roles swap here: the noter likes the other user's comment and then answers it,
            // so that activities are made for both users.
            element.LikeComment(movie.Id, note.Id.Value, comment.Id, noter, true);
            var answer = element.AddCommentToComment(movie.Id, note.Id.Value, comment.Id, noter, "c2");

            // Single both selects the Scenario item and asserts that exactly one note item exists
            // on the movie.
            var item = container.Resolve<IMoviesProvider>().GetMovieById(movie.Id).LocalCritics.EvaluateElements.Single(a => a.Type == EvaluateElementType.Scenario).Items.Single();
            Assert.Equal(4, item.Note);
            Assert.Equal("desc", item.Comment);
            Assert.Equal(other, item.Likes.Single().Liker);
            Assert.Equal(answer.Id, item.Comments.Single().Comments.Single().Id);
            Assert.Single(item.Comments.Single().Likes);
            // The description must reach the user's own copy of the note as well, not only the
            // movie's copy.
            var userNote = container.Resolve<IUserProvider>().GetUserByIdentifier(noter).Movies.Elements.Single().LocalCritics.Elements.Single();
            Assert.Equal("desc", userNote.Comment);
            var types = Types(noter, other);
            Assert.Contains(ActivityModelType.NoteOnMovieCategory, types);
            // The like activity is stored under the liker (other) and points back to the noter
            // through CategoryNoterId.
            Assert.Equal(noter, MongoContext.Instance.Activities.GetCollectionQuery().Where(a => a.UserId == other).ToList().OfType<LikeOnCategoryNoteData>().Single().CategoryNoterId);
            Assert.Contains(ActivityModelType.CommentOnCategoryNote, types);

            // The answer is removed before its parent comment, and the like is taken back by
            // calling LikeNote with false.
            element.RemoveCommentFromComment(movie.Id, note.Id.Value, comment.Id, answer.Id);
            element.RemoveCommentFromNote(movie.Id, note.Id.Value, comment.Id);
            element.LikeNote(movie.Id, note.Id.Value, other, false);
            item = container.Resolve<IMoviesProvider>().GetMovieById(movie.Id).LocalCritics.EvaluateElements.Single().Items.Single();
            Assert.Empty(item.Comments);
            Assert.Empty(item.Likes);
            // Only the like and comment activities are checked for removal; the note activity
            // itself is not part of this assertion.
            Assert.DoesNotContain(Types(noter, other), a => a == ActivityModelType.LikeOnCategoryNote || a == ActivityModelType.CommentOnCategoryNote);
        }

        /// <summary>
        /// Mirrors the category test for an actor role. Here the item lives under the actor's
        /// EvaluateElement and the user copy sits in Roles with a Person reference. The test also
        /// checks IRoleLikedBuilder.
        /// </summary>
        [Fact]
        public void RoleNoteIsNotedDescribedLikedAndCommented()
        {
            var container = UnityContainerCommon.GetContainer();
            var movie = NewMovie();
            var actor = movie.Actors.Single();
            var noter = NewUser();
            var other = NewUser();

            var note = container.Resolve<IMovieActorNoter>(Logger).Note(noter, movie.Id, null, 3, actor.Link);
            var element = container.Resolve<IMovieElementNoter>(ElementNoterType.Actor.ToString(), Logger);
            element.AddDescriptionToNote(noter, movie.Id, note.Id.Value, "desc");
            element.LikeNote(movie.Id, note.Id.Value, other, true);
            var comment = element.AddCommentToNote(movie.Id, note.Id.Value, other, "c1");
            element.LikeComment(movie.Id, note.Id.Value, comment.Id, noter, true);
            var answer = element.AddCommentToComment(movie.Id, note.Id.Value, comment.Id, noter, "c2");

            var item = container.Resolve<IMoviesProvider>().GetMovieById(movie.Id).Actors.Single().EvaluateElement.Items.Single();
            Assert.Equal(3, item.Note);
            Assert.Equal("desc", item.Comment);
            Assert.Equal(other, item.Likes.Single().Liker);
            Assert.Equal(answer.Id, item.Comments.Single().Comments.Single().Id);
            Assert.Single(item.Comments.Single().Likes);
            // The role copy on the user must carry both the description and the noted actor's id.
            var userNote = container.Resolve<IUserProvider>().GetUserByIdentifier(noter).Movies.Elements.Single().Roles.Single();
            Assert.Equal("desc", userNote.Comment);
            Assert.Equal(actor.Id, userNote.Person.Id);
            var types = Types(noter, other);
            Assert.Contains(ActivityModelType.NoteOnMovieRole, types);
            Assert.Equal(noter, MongoContext.Instance.Activities.GetCollectionQuery().Where(a => a.UserId == other).ToList().OfType<LikeOnMovieRoleNoteData>().Single().RoleNoterId);
            Assert.Contains(ActivityModelType.CommentOnRoleNote, types);

            element.RemoveCommentFromComment(movie.Id, note.Id.Value, comment.Id, answer.Id);
            element.RemoveCommentFromNote(movie.Id, note.Id.Value, comment.Id);
            element.LikeNote(movie.Id, note.Id.Value, other, false);
            item = container.Resolve<IMoviesProvider>().GetMovieById(movie.Id).Actors.Single().EvaluateElement.Items.Single();
            Assert.Empty(item.Comments);
            Assert.Empty(item.Likes);
            Assert.DoesNotContain(Types(noter, other), a => a == ActivityModelType.LikeOnRoleNote || a == ActivityModelType.CommentOnRoleNote);

            var user = container.Resolve<IUserProvider>().GetUserByIdentifier(other);
            // Build is given the user object loaded just above. Assert.Same shows that it returns
            // the very RoleLiked instance it placed in that user's movie entry, with degree 5.
            var built = container.Resolve<IRoleLikedBuilder>(Logger).Build(user, null, movie, 5, "p", actor.Link);
            Assert.Equal(5, built.Degree);
            Assert.Same(built, user.Movies.Elements.Single(a => a.Movie.Id == movie.Id).Roles.Single(a => a.Person.Link == actor.Link));
        }

        /// <summary>
        /// Checks the note reader, the user's global note on the movie and the two photo providers.
        /// </summary>
        [Fact]
        public void ReadersGiveTheUsersNotesTheirAverageAndThePhotos()
        {
            var container = UnityContainerCommon.GetContainer();
            var photoNoteId = Guid.NewGuid();
            var movie = NewMovie(m =>
            {
                // The movie-level photo is tagged with the actor's id, so it should show up among
                // the role photos.
                m.Photos.Add(new PhotoWithPersons { Id = "global", Persons = { m.Actors[0].Id } });
                // A Horror note by another noter, with its own photo, is seeded under a known id
                // so the category photo lookup can find it.
                m.LocalCritics.EvaluateElements.Add(new EvaluatedElement { Type = EvaluateElementType.Horror, Items = { new EvaluatedItem { Id = photoNoteId, Noter = "someone", Photos = { new Photo { Id = "user" } } } } });
            });
            var actor = movie.Actors.Single();
            var noter = NewUser();
            var category = container.Resolve<IMovieCategoryNoter>(Logger).Note(noter, movie.Id, null, 4, "p", EvaluateElementType.Scenario);
            var role = container.Resolve<IMovieActorNoter>(Logger).Note(noter, movie.Id, null, 2, actor.Link);

            var reader = container.Resolve<IUserMovieNoteItemBuilder>(Logger);
            // A category note is read back as an EvaluatedItemFilm that carries its category type.
            var categoryItem = Assert.IsAssignableFrom<EvaluatedItemFilm>(reader.GetNoteItem(noter, movie.Id, category.Id.Value).Note);
            Assert.Equal(EvaluateElementType.Scenario, categoryItem.Type);
            Assert.Equal(4, categoryItem.Note);
            Assert.Equal(actor.Id, Assert.IsType<RolEvaluatedItemResponse>(reader.GetNoteItem(noter, movie.Id, role.Id.Value).Note).Person.Id);
            var user = container.Resolve<IUserProvider>().GetUserByIdentifier(noter);
            // The global note 3 is the average of the category note 4 and the role note 2.
            Assert.Equal(3, container.Resolve<IMovieWithUserGlobalNoteBuilder>().Create(movie, user).GlobalNote);
            // Passing the existing note id updates that note to 5 instead of adding a second one.
            // The global note then becomes (5 + 2) / 2 = 3.5.
            container.Resolve<IMovieCategoryNoter>(Logger).Note(noter, movie.Id, category.Id, 5, "p", EvaluateElementType.Scenario);
            Assert.Equal(5, reader.GetNoteItem(noter, movie.Id, category.Id.Value).Note.Note);
            // The user is loaded again because the instance read earlier still holds the old note.
            user = container.Resolve<IUserProvider>().GetUserByIdentifier(noter);
            Assert.Equal(3.5, container.Resolve<IMovieWithUserGlobalNoteBuilder>().Create(movie, user).GlobalNote);

            var rolePhotos = container.Resolve<IMovieRolePhotosProvider>().GetFilmNotePhotos(movie.Id, actor.Id, role.Id);
            // The photo stored on the movie and tagged with the actor comes back typed as Global.
            Assert.Equal(("global", FilmNotePhotoType.Global), (rolePhotos.Single().Photo.Id, rolePhotos.Single().Type));
            var categoryPhotos = container.Resolve<IMovieCategoryPhotosProvider>().GetFilmNotePhotos(movie.Id, EvaluateElementType.Horror, photoNoteId);
            // The photo stored on the note item itself comes back typed as User.
            Assert.Equal(("user", FilmNotePhotoType.User), (categoryPhotos.Single().Photo.Id, categoryPhotos.Single().Type));
            // Without a note id, this Horror lookup returns no photos.
            Assert.Empty(container.Resolve<IMovieCategoryPhotosProvider>().GetFilmNotePhotos(movie.Id, EvaluateElementType.Horror, null));
        }

        /// <summary>
        /// Maps each bad input to the exception it raises. xUnit's Assert.Throws needs the exact
        /// type, so the plain Exception cases must throw System.Exception itself.
        /// </summary>
        [Fact]
        public void NotesOnMoviesRefuseUnknownUsersMoviesNotesAndComments()
        {
            var container = UnityContainerCommon.GetContainer();
            var movie = NewMovie();
            var noter = NewUser();
            var unknown = ObjectId.GenerateNewId().ToString();
            var actorNoter = container.Resolve<IMovieActorNoter>(Logger);
            var note = actorNoter.Note(noter, movie.Id, null, 3, movie.Actors[0].Link);

            // "bad" is not a well-formed ObjectId and raises NotSupportedException. The
            // well-formed but unknown id on the next line raises UserNotExistException instead.
            Assert.Throws<NotSupportedException>(() => actorNoter.Note("bad", movie.Id, null, 3, movie.Actors[0].Link));
            Assert.Throws<UserNotExistException>(() => actorNoter.Note(unknown, movie.Id, null, 3, movie.Actors[0].Link));
            Assert.Throws<MovieNotExistException>(() => actorNoter.Note(noter, unknown, null, 3, movie.Actors[0].Link));
            // An actor link that matches no actor of the movie raises a bare Exception.
            Assert.Throws<Exception>(() => actorNoter.Note(noter, movie.Id, null, 3, "/person/unknown"));
            Assert.Throws<MovieRoleNoteNotExistException>(() => actorNoter.LikeNote(movie.Id, Guid.NewGuid(), noter, true));
            Assert.Throws<CommentMovieRoleNoteCriticNotExistException>(() => actorNoter.LikeComment(movie.Id, note.Id.Value, Guid.NewGuid(), noter, true));
            Assert.Throws<UserNotExistException>(() => container.Resolve<IMovieCategoryNoter>(Logger).Note(unknown, movie.Id, null, 3, "p", EvaluateElementType.Scenario));
            Assert.Throws<Exception>(() => container.Resolve<IMovieElementNoter>(ElementNoterType.Category.ToString(), Logger).AddCommentToNote(movie.Id, Guid.NewGuid(), noter, "c"));

            var reader = container.Resolve<IUserMovieNoteItemBuilder>(Logger);
            // An empty user id is rejected with ArgumentNullException before any lookup.
            Assert.Throws<ArgumentNullException>(() => reader.GetNoteItem("", movie.Id, note.Id.Value));
            Assert.Throws<UserNotExistException>(() => reader.GetNoteItem(unknown, movie.Id, note.Id.Value));
            Assert.Throws<MovieNotExistException>(() => reader.GetNoteItem(noter, unknown, note.Id.Value));
            // An unknown note id does not throw; the reader returns a response whose Note is null.
            Assert.Null(reader.GetNoteItem(noter, movie.Id, Guid.NewGuid()).Note);
            Assert.Throws<MovieNotExistException>(() => container.Resolve<IMovieRolePhotosProvider>().GetFilmNotePhotos(unknown, movie.Actors[0].Id, null));
        }
    }
}
