/*
 * Tests for keeping a movie in a user's lists under a pattern (`ElementFilmType`). They cover the
 * pattern history, the activity each pattern adds or removes, the pattern handler with its degree
 * and the finder that reads it back, and the movie reminder builder. Users and movies come from
 * the `LikerTests` helpers. Each updater is resolved with a `ParameterOverride` that injects a
 * user object read just before the call. The container and logger override are static and shared
 * by all tests here.
 */
using System;
using System.Linq;
using Common.Containers;
using Common.Core.Activities.Models;
using Common.Core.Users.Reminders;
using Common.Datas;
using Common.Exceptions;
using Common.Notes.Patterns;
using Common.Providers.Users;
using Common.SharedObject;
using Common.SharedObject.Conversations;
using Common.Updaters.Activities;
using Common.Updaters.Movies;
using MongoDB.Bson;
using NLog;
using Unity;
using Unity.Resolution;
using Xunit;

namespace Common.Tests.Likes
{
    public class MovieListTests
    {
        /// <summary>
        /// Injects an NLog logger into any constructor parameter named `logger`; the override name
        /// must match that parameter's name.
        /// </summary>
        private static readonly ParameterOverride Logger = new ParameterOverride("logger", LogManager.GetCurrentClassLogger());
        private static readonly IUnityContainer Container = UnityContainerCommon.GetContainer();

        /// <summary>
        /// Reads the user from the provider again on every call, so each check and each injected
        /// user reflects the current stored state.
        /// </summary>
        private static UserConversations User(string id) => Container.Resolve<IUserProvider>().GetUserByIdentifier(id);

        private static ActivityModelType[] Activities(string userId) =>
            MongoContext.Instance.Activities.GetCollectionQuery().Where(a => a.UserId == userId).ToList().Select(a => a.Type).ToArray();

        [Fact]
        public void MovieIsAddedUnderPatternsThenAPatternIsRemoved()
        {
            var userId = LikerTests.NewUser();
            var movie = LikerTests.NewMovie();

            // Each update is given a newly read user rather than one object reused for both calls.
            Container.Resolve<IMovieLikedUpdater>(new ParameterOverride("user", User(userId))).Update(ElementFilmType.MustToSee.ToString(), movie);
            Container.Resolve<IMovieLikedUpdater>(new ParameterOverride("user", User(userId))).Update(ElementFilmType.AreadySeen.ToString(), movie);
            var liked = User(userId).Movies.Elements.Single(a => a.Movie.Id == movie.Id);
            // The latest pattern becomes the current one, while the history keeps both patterns in
            // the order they were set.
            Assert.Equal(ElementFilmType.AreadySeen.ToString(), liked.Pattern);
            Assert.Equal(new[] { "MustToSee", "AreadySeen" }, liked.StatusHistoricalItems.Select(a => a.Pattern));

            // Removing one pattern drops only that history entry; the movie element itself stays
            // in the list.
            Container.Resolve<IMovieLikedUpdater>(new ParameterOverride("user", User(userId))).Remove(ElementFilmType.MustToSee.ToString(), movie);
            Assert.Equal(new[] { "AreadySeen" }, User(userId).Movies.Elements.Single().StatusHistoricalItems.Select(a => a.Pattern));
        }

        /// <summary>
        /// The three "already seen" variants all map to the same activity, and `NotInterested` maps
        /// to none, which is expressed here as an empty expected array.
        /// </summary>
        [Theory]
        [InlineData(ElementFilmType.MustToSee, ActivityModelType.AddAsMovieToWatch)]
        [InlineData(ElementFilmType.AreadySeen, ActivityModelType.AddAsMovieAreadyWatched)]
        [InlineData(ElementFilmType.AlreadySeenAndLiked, ActivityModelType.AddAsMovieAreadyWatched)]
        [InlineData(ElementFilmType.AlreadySeenAndLoved, ActivityModelType.AddAsMovieAreadyWatched)]
        [InlineData(ElementFilmType.AlreadySeenAndMyFavorite, ActivityModelType.AddAsFavoriteMovie)]
        [InlineData(ElementFilmType.NotInterested, null)]
        public void AddMovieActivityIsAddedThenRemoved(ElementFilmType pattern, ActivityModelType? expected)
        {
            var userId = LikerTests.NewUser();
            var movieId = LikerTests.NewMovie().Id;

            // The activity updater is a named registration keyed by the pattern's enum text.
            Container.Resolve<IAddMovieActivityUpdater>(pattern.ToString(), new ParameterOverride("user", User(userId))).Add(movieId);
            Assert.Equal(expected == null ? new ActivityModelType[0] : new[] { expected.Value }, Activities(userId));
            // The user's embedded activities must match the activity collection item by item.
            Assert.Equal(Activities(userId), User(userId).Activities.Select(a => a.Type));

            Container.Resolve<IAddMovieActivityUpdater>(pattern.ToString(), new ParameterOverride("user", User(userId))).RemoveMovieActivity(movieId);
            Assert.Empty(Activities(userId));
            Assert.Empty(User(userId).Activities);
        }

        /// <summary>
        /// `Build` takes user id, movie id, pattern text and a degree.
        /// </summary>
        [Fact]
        public void PatternHandlerSetsThePatternAndSwapsTheActivityThenTheFinderFindsIt()
        {
            var userId = LikerTests.NewUser();
            var movieId = LikerTests.NewMovie().Id;
            var handler = Container.Resolve<IMovieLikedPatternHandler>(Logger);

            // The first pattern records the to-watch activity.
            handler.Build(userId, movieId, ElementFilmType.MustToSee.ToString(), 2);
            Assert.Equal(new[] { ActivityModelType.AddAsMovieToWatch }, Activities(userId));
            // Moving to favorite must replace the to-watch activity rather than add to it.
            // Building the same pattern again with degree 4 then overwrites the degree (5 becomes
            // 4) without adding a second history entry.
            handler.Build(userId, movieId, ElementFilmType.AlreadySeenAndMyFavorite.ToString(), 5);
            handler.Build(userId, movieId, ElementFilmType.AlreadySeenAndMyFavorite.ToString(), 4);

            var liked = Container.Resolve<IMovieLikedByUserIdFinder>(Logger).Find(userId, movieId);
            Assert.Equal(ElementFilmType.AlreadySeenAndMyFavorite.ToString(), liked.Pattern);
            Assert.Equal(4, liked.Degree);
            Assert.Equal(new[] { "MustToSee", "AlreadySeenAndMyFavorite" }, liked.StatusHistoricalItems.Select(a => a.Pattern));
            Assert.Equal(new[] { ActivityModelType.AddAsFavoriteMovie }, Activities(userId));
            Assert.Equal(new[] { ActivityModelType.AddAsFavoriteMovie }, User(userId).Activities.Select(a => a.Type));

            // An unknown movie for a known user gives null, while an unknown user throws.
            Assert.Null(Container.Resolve<IMovieLikedByUserIdFinder>(Logger).Find(userId, ObjectId.GenerateNewId().ToString()));
            Assert.Throws<UserNotExistException>(() => Container.Resolve<IMovieLikedByUserIdFinder>(Logger).Find(ObjectId.GenerateNewId().ToString(), movieId));
            // In turn: a malformed user id, a null pattern, an unknown user and an unknown movie,
            // each with its own exception type.
            Assert.Throws<NotSupportedException>(() => handler.Build("bad", movieId, "MustToSee", 1));
            Assert.Throws<ArgumentNullException>(() => handler.Build(userId, movieId, null, 1));
            Assert.Throws<UserNotExistException>(() => handler.Build(ObjectId.GenerateNewId().ToString(), movieId, "MustToSee", 1));
            Assert.Throws<MovieNotExistException>(() => handler.Build(userId, ObjectId.GenerateNewId().ToString(), "MustToSee", 1));
        }

        [Fact]
        public void ReminderIsSetOnceForAMovieAndRefusesUnknownUserOrMovie()
        {
            var userId = LikerTests.NewUser();
            var movie = LikerTests.NewMovie();
            var builder = Container.Resolve<IMovieReminderBuilder>();

            // A second build for the same movie replaces the date instead of adding a reminder, so
            // exactly one entry remains, holding the later date.
            builder.Build(userId, movie.Id, new DateTime(2030, 1, 2, 0, 0, 0, DateTimeKind.Utc));
            builder.Build(userId, movie.Id, new DateTime(2030, 3, 4, 0, 0, 0, DateTimeKind.Utc));

            var reminder = User(userId).MoviesToRemind.Single();
            Assert.Equal(movie.Link, reminder.Movie.Link);
            // Only the date part is compared after converting to UTC. `DateTime` equality compares
            // ticks and ignores `Kind`, so the unspecified-kind expected value still matches.
            Assert.Equal(new DateTime(2030, 3, 4), reminder.Date.ToUniversalTime().Date);
            Assert.Equal(UserMovieToRemindStatus.ReadyToRemind, reminder.Status);
            Assert.Throws<UserNotExistException>(() => builder.Build(ObjectId.GenerateNewId().ToString(), movie.Id, DateTime.UtcNow));
            Assert.Throws<MovieNotExistException>(() => builder.Build(userId, ObjectId.GenerateNewId().ToString(), DateTime.UtcNow));
        }
    }
}
