/*
 * Tests for notes on an episode, of two kinds: category notes kept in the episode's
 * `LocalCritics`, and role notes kept on an episode actor. Each note is described, liked,
 * commented on, answered and then unwound, and the copies on the episode, on the user document and
 * in the activity collection are all checked. Other tests cover the readers that return a user's
 * episode, season and series notes, the episode's global note, and the photo providers. A last
 * test covers the exceptions raised for unknown or malformed ids. Every test builds its own users
 * and a series with exactly one season, one episode and one actor, so `Single()` reaches them
 * directly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Containers;
using Common.Core._Series.Episodes.Notes;
using Common.Core.Activities.Models;
using Common.Core.Images.Providers;
using Common.Core.Images.Providers.Models;
using Common.Core.Note.Builders;
using Common.Exceptions;
using Common.Datas;
using Common.Providers._Series;
using Common.Providers.Users;
using Common.SharedObject;
using Common.SharedObject.Conversations;
using Common.SharedObject.ESeries;
using Common.SharedObject.PersonBases;
using MongoDB.Bson;
using NLog;
using Unity;
using Unity.Resolution;
using Xunit;

namespace Common.Tests.Notes
{
    public class EpisodeNoteTests
    {
        /// <summary>
        /// Internal and shared; it supplies the `logger` constructor parameter to handlers resolved
        /// below.
        /// </summary>
        internal static readonly ParameterOverride Logger = new ParameterOverride("logger", LogManager.GetCurrentClassLogger());

        internal static string NewUser()
        {
            var tag = Guid.NewGuid().ToString("N");
            return MongoContext.Instance.UserConversationFactory.CreateAccount("U" + tag, "N", tag + "@mail.test", new byte[] { 1 }, new byte[] { 2 });
        }

        /// <summary>
        /// `prepare` runs after the default season, episode and actor are attached but before the
        /// insert, so anything it seeds is stored with the series.
        /// </summary>
        internal static Series NewSeries(Action<Series> prepare = null)
        {
            var tag = Guid.NewGuid().ToString("N");
            var series = new Series { Id = ObjectId.GenerateNewId().ToString(), Name = "S" + tag, Link = "/series/" + tag };
            var season = new Season { Id = ObjectId.GenerateNewId().ToString(), Name = "Season 1", Link = "/season/" + tag, Position = 1 };
            var episode = new Episode { Id = ObjectId.GenerateNewId().ToString(), Name = "Pilot", Link = "/episode/" + tag, Position = 1 };
            episode.Actors.Add(new Actor { Id = ObjectId.GenerateNewId().ToString(), FullName = "A" + tag, Link = "/person/" + tag });
            season.Episodes.Add(episode);
            series.Seasons.Add(season);
            prepare?.Invoke(series);
            MongoContext.Instance.SeriesFactory.Add(series);
            return series;
        }

        /// <summary>
        /// Returns the types of every stored activity owned by any of the given users, duplicates
        /// included, with no particular order promised.
        /// </summary>
        internal static List<ActivityModelType> Types(params string[] users) =>
            MongoContext.Instance.Activities.GetCollectionQuery().Where(a => users.ToList().Contains(a.UserId)).ToList().Select(a => a.Type).ToList();

        /// <summary>
        /// Rereads the series from the provider, so the result shows stored state rather than the
        /// object built by `NewSeries`.
        /// </summary>
        private static Episode ReadEpisode(Series series) =>
            UnityContainerCommon.GetContainer().Resolve<ISeriesProvider>().GetSeriesId(series.Id).Seasons.Single().Episodes.Single();

        [Fact]
        public void EpisodeCategoryNoteIsNotedDescribedLikedAndCommented()
        {
            var container = UnityContainerCommon.GetContainer();
            var series = NewSeries();
            // `se`, `sa` and `ep` are the series, season and episode ids passed to every handler
            // call.
            string se = series.Id, sa = series.Seasons[0].Id, ep = series.Seasons[0].Episodes[0].Id;
            var noter = NewUser();
            var other = NewUser();
            var handler = container.Resolve<IEpisodeCategoryHandler>(Logger);

            // A null note id creates a new note; the returned note's nullable `Id` is then used,
            // through `.Value`, by every later call.
            var note = handler.Note(noter, se, sa, ep, null, 4, "p", EvaluateElementType.Comedy);
            handler.AddDescription(noter, se, sa, ep, note.Id.Value, "desc");
            // `noter` owns the note, and `other` is the user who likes it, then comments on it.
            handler.Like(noter, se, sa, ep, note.Id.Value, other, true);
            var comment = handler.Comment(noter, se, sa, ep, note.Id.Value, other, "c1");
            // Liking a comment takes no note owner, only the note, the comment and the liker.
            handler.LikeComment(se, sa, ep, note.Id.Value, comment.Id, noter, true);
            var answer = handler.CommentToComment(noter, se, sa, ep, note.Id.Value, comment.Id, noter, "c2");

            // The note is filed under the category passed to `Note`, so it is read back from the
            // Comedy element.
            var item = ReadEpisode(series).LocalCritics.EvaluateElements.Single(a => a.Type == EvaluateElementType.Comedy).Items.Single();
            Assert.Equal(4, item.Note);
            Assert.Equal("desc", item.Comment);
            Assert.Equal(other, item.Likes.Single().Liker);
            Assert.Equal(answer.Id, item.Comments.Single().Comments.Single().Id);
            // The single like on the comment is the one `noter` added just above.
            Assert.Single(item.Comments.Single().Likes);
            // The note's user-side copy is nested under series, then season, then episode, then
            // that episode's local critics. The description must reach it too.
            var userNote = container.Resolve<IUserProvider>().GetUserByIdentifier(noter).Series.Elements.Single().SeasonLikeds.Single().EpisodeLikeds.Single().LocalCritics.Elements.Single();
            Assert.Equal("desc", userNote.Comment);
            var types = Types(noter, other);
            Assert.Contains(ActivityModelType.NoteOnEpisodeCategory, types);
            Assert.Contains(ActivityModelType.LikeOnEpisodeCategory, types);
            Assert.Contains(ActivityModelType.CommentOnEpisodeCategory, types);
            // A user with no prior link to the series likes the comment. This must create the
            // nested series, season and episode entries on that user, holding their like on the
            // note's comment.
            var stranger = NewUser();
            handler.LikeComment(se, sa, ep, note.Id.Value, comment.Id, stranger, true);
            var strangerNote = container.Resolve<IUserProvider>().GetUserByIdentifier(stranger).Series.Elements.Single().SeasonLikeds.Single().EpisodeLikeds.Single().LocalCritics.Elements.Single();
            Assert.Equal(stranger, strangerNote.Comments.Single().Likes.Single().Liker);

            // The answer is removed before its parent comment, and then the like is withdrawn.
            handler.RemoveCommentFromComment(noter, se, sa, ep, note.Id.Value, comment.Id, answer.Id);
            handler.RemoveComment(se, sa, ep, note.Id.Value, comment.Id);
            handler.Like(noter, se, sa, ep, note.Id.Value, other, false);
            // The unfiltered `Single()` works because Comedy is the only category noted in this
            // test.
            item = ReadEpisode(series).LocalCritics.EvaluateElements.Single().Items.Single();
            Assert.Empty(item.Comments);
            Assert.Empty(item.Likes);
            // Only like and comment activities must be gone; the note activity is not part of this
            // check.
            Assert.DoesNotContain(Types(noter, other), a => a == ActivityModelType.LikeOnEpisodeCategory || a == ActivityModelType.CommentOnEpisodeCategory);
        }

        [Fact]
        public void EpisodeRoleNoteIsNotedDescribedLikedAndCommented()
        {
            var container = UnityContainerCommon.GetContainer();
            var series = NewSeries();
            string se = series.Id, sa = series.Seasons[0].Id, ep = series.Seasons[0].Episodes[0].Id;
            var actor = series.Seasons[0].Episodes[0].Actors[0];
            var noter = NewUser();
            var other = NewUser();
            var handler = container.Resolve<IEpisodeRoleHandler>(Logger);

            // `Note` and `AddDescription` locate the role by the actor's link, while the later
            // calls take the actor's id.
            var note = handler.Note(noter, se, sa, ep, actor.Link, null, 2, "p");
            handler.AddDescription(noter, se, sa, ep, actor.Link, note.Id.Value, "desc");
            handler.Like(noter, se, sa, ep, actor.Id, note.Id.Value, other, true);
            var comment = handler.Comment(noter, se, sa, ep, actor.Id, note.Id.Value, other, "c1");
            handler.LikeComment(se, sa, ep, note.Id.Value, comment.Id, noter, true);
            var answer = handler.CommentToComment(noter, se, sa, ep, actor.Id, note.Id.Value, comment.Id, noter, "c2");

            // Role notes are stored on the episode actor's own `EvaluateElement`, not in
            // `LocalCritics`.
            var item = ReadEpisode(series).Actors.Single().EvaluateElement.Items.Single();
            Assert.Equal(2, item.Note);
            Assert.Equal("desc", item.Comment);
            Assert.Equal(other, item.Likes.Single().Liker);
            Assert.Equal(answer.Id, item.Comments.Single().Comments.Single().Id);
            Assert.Single(item.Comments.Single().Likes);
            // On the user side, role notes sit in the episode entry's `Roles`.
            var userNote = container.Resolve<IUserProvider>().GetUserByIdentifier(noter).Series.Elements.Single().SeasonLikeds.Single().EpisodeLikeds.Single().Roles.Single();
            Assert.Equal("desc", userNote.Comment);
            var types = Types(noter, other);
            Assert.Contains(ActivityModelType.NoteOnEpisodeRole, types);
            Assert.Contains(ActivityModelType.LikeOnEpisodeRole, types);
            Assert.Contains(ActivityModelType.CommentOnEpisodeRole, types);

            handler.RemoveCommentFromComment(noter, se, sa, ep, actor.Id, note.Id.Value, comment.Id, answer.Id);
            handler.RemoveComment(se, sa, ep, actor.Id, note.Id.Value, comment.Id);
            handler.Like(noter, se, sa, ep, actor.Id, note.Id.Value, other, false);
            item = ReadEpisode(series).Actors.Single().EvaluateElement.Items.Single();
            Assert.Empty(item.Comments);
            Assert.Empty(item.Likes);
            Assert.DoesNotContain(Types(noter, other), a => a == ActivityModelType.LikeOnEpisodeRole || a == ActivityModelType.CommentOnEpisodeRole);
        }

        [Fact]
        public void ReadersGiveTheUsersEpisodeSeasonAndSeriesNotesTheirAverageAndThePhotos()
        {
            var container = UnityContainerCommon.GetContainer();
            var noter = NewUser();
            var photoNoteId = Guid.NewGuid();
            // Seeds data before the insert: an episode photo that lists the actor, a Horror note
            // by another noter that carries its own photo, and a series critic (5) and a season
            // critic (1) by `noter`.
            var series = NewSeries(s =>
            {
                var episode = s.Seasons[0].Episodes[0];
                episode.Photos.Add(new PhotoWithPersons { Id = "global", Persons = { episode.Actors[0].Id } });
                episode.LocalCritics.EvaluateElements.Add(new EvaluatedElement { Type = EvaluateElementType.Horror, Items = { new EvaluatedItem { Id = photoNoteId, Noter = "someone", Photos = { new Photo { Id = "user" } } } } });
                s.Critics.Add(new EvaluatedItem { Id = Guid.NewGuid(), Noter = noter, Note = 5 });
                s.Seasons[0].Critics.Add(new EvaluatedItem { Id = Guid.NewGuid(), Noter = noter, Note = 1 });
            });
            string se = series.Id, sa = series.Seasons[0].Id, ep = series.Seasons[0].Episodes[0].Id;
            var actor = series.Seasons[0].Episodes[0].Actors[0];
            var category = container.Resolve<IEpisodeCategoryHandler>(Logger).Note(noter, se, sa, ep, null, 5, "p", EvaluateElementType.Scenario);
            var role = container.Resolve<IEpisodeRoleHandler>(Logger).Note(noter, se, sa, ep, actor.Link, null, 2, "p");

            var reader = container.Resolve<IUserEpisodeNoteItemResponseBuilder>(Logger);
            // The reader returns a category note as an `EvaluatedItemFilm` carrying its category
            // and value.
            var categoryItem = Assert.IsAssignableFrom<EvaluatedItemFilm>(reader.GetItemResponse(noter, se, sa, ep, category.Id.Value).Note);
            Assert.Equal((EvaluateElementType.Scenario, 5d), (categoryItem.Type, categoryItem.Note));
            // A role note comes back as a `RolEvaluatedItemResponse` whose person is the noted
            // actor.
            Assert.Equal(actor.Id, Assert.IsType<RolEvaluatedItemResponse>(reader.GetItemResponse(noter, se, sa, ep, role.Id.Value).Note).Person.Id);
            var user = container.Resolve<IUserProvider>().GetUserByIdentifier(noter);
            // 3.5 is the mean of the noter's category note 5 and role note 2: (5 + 2) / 2.
            Assert.Equal(3.5, container.Resolve<IEpisodeWithGlobalNoteBuilder>().Build(se, sa, ReadEpisode(series), user).GlobalNote);
            // Passing the existing note id rewrites that note instead of adding one; the expected
            // global note becomes (1 + 2) / 2 = 1.5.
            container.Resolve<IEpisodeCategoryHandler>(Logger).Note(noter, se, sa, ep, category.Id, 1, "p", EvaluateElementType.Scenario);
            Assert.Equal(1, reader.GetItemResponse(noter, se, sa, ep, category.Id.Value).Note.Note);
            // The user is read again because the global note builder takes a user object, and the
            // earlier one predates the rewrite.
            user = container.Resolve<IUserProvider>().GetUserByIdentifier(noter);
            Assert.Equal(1.5, container.Resolve<IEpisodeWithGlobalNoteBuilder>().Build(se, sa, ReadEpisode(series), user).GlobalNote);
            // The series and season readers return the critics seeded in `prepare`, 5 and 1.
            Assert.Equal(5, container.Resolve<IUserSeriesNoteResponseBuilder>(Logger).GetNoteResponse(noter, se).Note.Note);
            Assert.Equal(1, container.Resolve<IUserSeasonNoteResponseBuilder>(Logger).GetNoteResponse(noter, se, sa).Note.Note);

            // The role photo provider returns the episode photo that lists the actor, tagged
            // Global.
            var rolePhotos = container.Resolve<IEpisodeRoleNotePhotosProvider>().GetFilmNotePhotos(se, sa, ep, actor.Id, role.Id);
            Assert.Equal(("global", FilmNotePhotoType.Global), (rolePhotos.Single().Photo.Id, rolePhotos.Single().Type));
            // The category photo provider returns the Horror note's own photo, tagged User.
            var categoryPhotos = container.Resolve<IEpisodeCategoryPhotosProvider>().GetFilmNotePhotos(se, sa, ep, EvaluateElementType.Horror, photoNoteId);
            Assert.Equal(("user", FilmNotePhotoType.User), (categoryPhotos.Single().Photo.Id, categoryPhotos.Single().Type));
        }

        [Fact]
        public void NotesOnEpisodesRefuseUnknownUsersEntitiesNotesAndComments()
        {
            var container = UnityContainerCommon.GetContainer();
            var series = NewSeries();
            string se = series.Id, sa = series.Seasons[0].Id, ep = series.Seasons[0].Episodes[0].Id;
            var actor = series.Seasons[0].Episodes[0].Actors[0];
            var noter = NewUser();
            var unknown = ObjectId.GenerateNewId().ToString();
            var roles = container.Resolve<IEpisodeRoleHandler>(Logger);
            var categories = container.Resolve<IEpisodeCategoryHandler>(Logger);
            // One real category note, so the like, comment and reader checks fail only because of
            // the other unknown id.
            var note = categories.Note(noter, se, sa, ep, null, 3, "p", EvaluateElementType.Scenario);

            Assert.Throws<NotSupportedException>(() => roles.Note("bad", se, sa, ep, actor.Link, null, 3, "p"));
            Assert.Throws<UserNotExistException>(() => roles.Note(unknown, se, sa, ep, actor.Link, null, 3, "p"));
            Assert.Throws<SeriesNotExistException>(() => roles.Note(noter, unknown, sa, ep, actor.Link, null, 3, "p"));
            // An unknown season or an unknown episode when noting a role must raise exactly
            // `System.Exception`, since `Assert.Throws` does not accept subclasses.
            Assert.Throws<Exception>(() => roles.Note(noter, se, unknown, ep, actor.Link, null, 3, "p"));
            Assert.Throws<Exception>(() => roles.Note(noter, se, sa, unknown, actor.Link, null, 3, "p"));
            Assert.Throws<EpisodeRoleNoteNotExistException>(() => roles.Like(noter, se, sa, ep, actor.Id, Guid.NewGuid(), noter, true));
            // Liking an unknown category note must also raise exactly `System.Exception`.
            Assert.Throws<Exception>(() => categories.Like(noter, se, sa, ep, Guid.NewGuid(), noter, true));
            // The note exists here and only the comment id is new, so these checks isolate the
            // missing comment.
            Assert.Throws<CommentEpisodeCategoryNoteExistException>(() => categories.LikeComment(se, sa, ep, note.Id.Value, Guid.NewGuid(), noter, true));
            Assert.Throws<CommentEpisodeRoleNoteCriticNotExistException>(() => categories.CommentToComment(noter, se, sa, ep, note.Id.Value, Guid.NewGuid(), noter, "c"));

            var reader = container.Resolve<IUserEpisodeNoteItemResponseBuilder>(Logger);
            // The reader checks the user, the season and the episode, each with its own exception
            // type.
            Assert.Throws<UserNotExistException>(() => reader.GetItemResponse(unknown, se, sa, ep, note.Id.Value));
            Assert.Throws<SeasonNotExistException>(() => reader.GetItemResponse(noter, se, unknown, ep, note.Id.Value));
            Assert.Throws<EpisodeNotExistException>(() => reader.GetItemResponse(noter, se, sa, unknown, note.Id.Value));
            Assert.Throws<SeriesNotExistException>(() => container.Resolve<IUserSeriesNoteResponseBuilder>(Logger).GetNoteResponse(noter, unknown));
            // The note id is null here; the call must still fail because the episode is unknown.
            Assert.Throws<EpisodeNotExistException>(() => container.Resolve<IEpisodeCategoryPhotosProvider>().GetFilmNotePhotos(se, sa, unknown, EvaluateElementType.Scenario, null));
        }
    }
}
