/*
 * Integration tests for liking and unliking movies, series, persons, news, seasons and episodes,
 * run against the shared `MongoContext.Instance` store and the Unity container from
 * `UnityContainerCommon`. Each test first creates a fresh user and fresh entities tagged with a
 * new GUID, so `Single()` and `Empty` checks see only that test's rows even on a shared database.
 * A like is checked from up to four places: the entity's like list, the user's per-entity like
 * list, the raw activity collection and the activities embedded in the user. The refusal test
 * checks which exception type each bad input raises.
 */
using System;
using System.Linq;
using Common.Containers;
using Common.Core.Activities.Models;
using Common.Datas;
using Common.Datas.CollectionFactories.Activities;
using Common.Exceptions;
using Common.Providers._Series;
using Common.Providers.FNews;
using Common.Providers.Movies;
using Common.Providers.Persons;
using Common.Providers.Users;
using Common.SharedObject;
using Common.SharedObject.Cinemas;
using Common.SharedObject.ENews;
using Common.SharedObject.ESeries;
using Common.SharedObject.Persons;
using Common.Updaters._Series.Seasons;
using Common.Updaters._Series.Seasons.Episodes;
using Common.Updaters.Comments;
using Common.Updaters.Likers;
using MongoDB.Bson;
using Unity;
using Xunit;

namespace Common.Tests.Likes
{
    public class LikerTests
    {
        /// <summary>
        /// Gives a fresh 24-hex-digit ObjectId string, used both as the id of new entities and as
        /// an id that matches nothing stored.
        /// </summary>
        private static string NewId() => ObjectId.GenerateNewId().ToString();

        /// <summary>
        /// Internal so the movie-list tests reuse it; the "N" format gives 32 hex digits without
        /// dashes, which keeps the account name and mail unique per call. Returns the id string
        /// that `CreateAccount` hands back.
        /// </summary>
        internal static string NewUser()
        {
            var tag = Guid.NewGuid().ToString("N");
            return MongoContext.Instance.UserConversationFactory.CreateAccount("U" + tag, "N", tag + "@mail.test", new byte[] { 1 }, new byte[] { 2 });
        }

        /// <summary>
        /// Writes the movie straight into the factory without going through any liker, so its like
        /// list starts empty.
        /// </summary>
        internal static Cinema NewMovie()
        {
            var tag = Guid.NewGuid().ToString("N");
            var movie = new Cinema { Id = NewId(), Name = "M" + tag, Link = "/movie/" + tag };
            MongoContext.Instance.CinemaFactory.Add(movie);
            return movie;
        }

        /// <summary>
        /// Builds exactly one season holding exactly one episode, both at position 1, so callers
        /// can reach them with `Single()`.
        /// </summary>
        private static Series NewSeries()
        {
            var tag = Guid.NewGuid().ToString("N");
            var series = new Series { Id = NewId(), Name = "S" + tag, Link = "/series/" + tag };
            var season = new Season { Id = NewId(), Name = "Season 1", Link = "/season/" + tag, Position = 1 };
            season.Episodes.Add(new Episode { Id = NewId(), Name = "Pilot", Link = "/episode/" + tag, Position = 1 });
            series.Seasons.Add(season);
            MongoContext.Instance.SeriesFactory.Add(series);
            return series;
        }

        /// <summary>
        /// Creates an entity of the given liker type and returns only its id. The `default` branch
        /// serves News and any other enum value. `tag` is used only by the Person and News
        /// branches; the Movie and Series helpers make their own.
        /// </summary>
        private static string NewEntity(EntityLikerType type)
        {
            var tag = Guid.NewGuid().ToString("N");
            switch (type)
            {
                case EntityLikerType.Movie: return NewMovie().Id;
                case EntityLikerType.Series: return NewSeries().Id;
                case EntityLikerType.Person:
                    var person = new Person { Id = NewId(), FullName = "P" + tag, Link = "/person/" + tag };
                    MongoContext.Instance.PersonFactory.Add(person);
                    return person.Id;
                default:
                    var news = new News { Id = NewId(), Title = "N" + tag, Link = "/news/" + tag, Date = DateTime.UtcNow };
                    MongoContext.Instance.NewsCollectionFactory.Add(news);
                    return news.Id;
            }
        }

        /// <summary>
        /// Reads the raw activity collection rather than the user document; `ToList()` runs the
        /// query before the array copy.
        /// </summary>
        private static ActivityData[] Activities(string userId) =>
            MongoContext.Instance.Activities.GetCollectionQuery().Where(a => a.UserId == userId).ToList().ToArray();

        /// <summary>
        /// Each row pairs a liker type with the activity type one like of that kind must record.
        /// </summary>
        [Theory]
        [InlineData(EntityLikerType.Movie, ActivityModelType.LikeOnMovie)]
        [InlineData(EntityLikerType.Series, ActivityModelType.LikeOnSeries)]
        [InlineData(EntityLikerType.Person, ActivityModelType.LikeOnPerson)]
        [InlineData(EntityLikerType.News, ActivityModelType.LikeOnNews)]
        public void EntityIsLikedThenDisliked(EntityLikerType type, ActivityModelType activity)
        {
            var container = UnityContainerCommon.GetContainer();
            var userId = NewUser();
            var entityId = NewEntity(type);
            // The liker is a named registration whose name is the enum's text, so the registration
            // names must match `EntityLikerType.ToString()`.
            var liker = container.Resolve<IEntityLiker>(type.ToString());

            // Rereads the entity on every call, so the check sees what was stored, not the object
            // built by the helper.
            Func<Like[]> entityLikes = () => (type == EntityLikerType.Movie ? container.Resolve<IMoviesProvider>().GetMovieById(entityId).Likes
                : type == EntityLikerType.Series ? container.Resolve<ISeriesProvider>().GetSeriesId(entityId).Likes
                : type == EntityLikerType.Person ? container.Resolve<IPersonsProvider>().GetPersonById(entityId).Likes
                : container.Resolve<INewsProvider>().GetNews(entityId).Likes).ToArray();
            // Only Movie and Series are matched by name; every other type is looked up in
            // `user.Persons`. For that reason the News case never calls it (see the guards below),
            // because `Single` would throw there.
            Func<Like[]> userLikes = () =>
            {
                var user = container.Resolve<IUserProvider>().GetUserByIdentifier(userId);
                return (type == EntityLikerType.Movie ? user.Movies.Elements.Single(a => a.Movie.Id == entityId).Likes
                    : type == EntityLikerType.Series ? user.Series.Elements.Single(a => a.Series.Id == entityId).Likes
                    : user.Persons.Elements.Single(a => a.Person.Id == entityId).Likes).ToArray();
            };

            // One like must produce exactly one like by this user on the entity, one on the user's
            // element, and one activity in both the collection and the user document.
            liker.Like(userId, entityId);
            Assert.Equal(userId, entityLikes().Single().Liker);
            if (type != EntityLikerType.News) Assert.Equal(userId, userLikes().Single().Liker);
            Assert.Equal(activity, Activities(userId).Single().Type);
            Assert.Equal(activity, container.Resolve<IUserProvider>().GetUserByIdentifier(userId).Activities.Single().Type);

            // Unliking must undo all four records, including the user's activity list, not only
            // the like on the entity.
            liker.Dislike(userId, entityId);
            Assert.Empty(entityLikes());
            Assert.Empty(Activities(userId));
            Assert.Empty(container.Resolve<IUserProvider>().GetUserByIdentifier(userId).Activities);
            if (type != EntityLikerType.News) Assert.Empty(userLikes());
        }

        /// <summary>
        /// Season and episode likers take a bool: true adds the like and false removes it, instead
        /// of a separate Dislike call.
        /// </summary>
        [Fact]
        public void SeasonAndEpisodeAreLikedThenDisliked()
        {
            var container = UnityContainerCommon.GetContainer();
            var userId = NewUser();
            var series = NewSeries();
            var season = series.Seasons.Single();
            var episode = season.Episodes.Single();

            container.Resolve<ISeasonLiker>().Like(userId, series.Id, season.Id, true);
            container.Resolve<IEpisodeLiker>().Like(userId, series.Id, season.Id, episode.Id, true);

            var seasonRead = container.Resolve<ISeriesProvider>().GetSeriesId(series.Id).Seasons.Single();
            Assert.Equal(userId, seasonRead.Likes.Single().Liker);
            Assert.Equal(userId, seasonRead.Episodes.Single().Likes.Single().Liker);
            // On the user side, the season like sits under the series element in `SeasonLikeds`,
            // and the episode like is nested one level deeper in `EpisodeLikeds`.
            var seasonLiked = container.Resolve<IUserProvider>().GetUserByIdentifier(userId).Series.Elements.Single(a => a.Series.Id == series.Id).SeasonLikeds.Single();
            Assert.Equal(userId, seasonLiked.Likes.Single().Liker);
            Assert.Equal(userId, seasonLiked.EpisodeLikeds.Single().Likes.Single().Liker);
            // Sorting makes the check independent of insertion order; the expected array has to be
            // written in the enums' numeric order.
            Assert.Equal(new[] { ActivityModelType.LikeOnSeason, ActivityModelType.LikeOnEpisode }, Activities(userId).Select(a => a.Type).OrderBy(a => a).ToArray());

            container.Resolve<ISeasonLiker>().Like(userId, series.Id, season.Id, false);
            container.Resolve<IEpisodeLiker>().Like(userId, series.Id, season.Id, episode.Id, false);

            seasonRead = container.Resolve<ISeriesProvider>().GetSeriesId(series.Id).Seasons.Single();
            Assert.Empty(seasonRead.Likes);
            Assert.Empty(seasonRead.Episodes.Single().Likes);
            // After unliking, the series element and its season and episode entries are still
            // there, with empty like lists. The unfiltered `Single()` relies on this user having
            // touched only one series.
            seasonLiked = container.Resolve<IUserProvider>().GetUserByIdentifier(userId).Series.Elements.Single().SeasonLikeds.Single();
            Assert.Empty(seasonLiked.Likes);
            Assert.Empty(seasonLiked.EpisodeLikeds.Single().Likes);
            Assert.Empty(Activities(userId));
        }

        /// <summary>
        /// Each call below must fail; the unknown ids come from `NewId()`, so they match nothing
        /// stored.
        /// </summary>
        [Fact]
        public void LikersRefuseABadIdentifierAnUnknownUserOrEntity()
        {
            var container = UnityContainerCommon.GetContainer();
            var userId = NewUser();
            var series = NewSeries();
            var season = series.Seasons.Single();
            var movie = container.Resolve<IEntityLiker>(EntityLikerType.Movie.ToString());

            // A user id that is not an ObjectId is refused with `NotSupportedException`.
            Assert.Throws<NotSupportedException>(() => movie.Like("not-an-id", NewMovie().Id));
            // `Assert.Throws<Exception>` passes only when the thrown type is exactly
            // `System.Exception`, not a subclass, for an unknown movie and for an unknown user.
            Assert.Throws<Exception>(() => movie.Like(userId, NewId()));
            Assert.Throws<Exception>(() => movie.Like(NewId(), NewMovie().Id));
            Assert.Throws<PersonNotExistException>(() => container.Resolve<IEntityLiker>(EntityLikerType.Person.ToString()).Like(userId, NewId()));
            Assert.Throws<NewsNotExistException>(() => container.Resolve<IEntityLiker>(EntityLikerType.News.ToString()).Like(userId, NewId()));
            var newsId = NewEntity(EntityLikerType.News);
            // A real news item is created first, so only the user is unknown; the next line checks
            // that the failed call stored no like.
            Assert.Throws<UserNotExistException>(() => container.Resolve<IEntityLiker>(EntityLikerType.News.ToString()).Like(NewId(), newsId));
            Assert.Empty(container.Resolve<INewsProvider>().GetNews(newsId).Likes);
            Assert.Throws<SeriesNotExistException>(() => container.Resolve<ISeasonLiker>().Like(userId, NewId(), season.Id, true));
            Assert.Throws<SeasonNotExistException>(() => container.Resolve<ISeasonLiker>().Like(userId, series.Id, NewId(), true));
            Assert.Throws<UserNotExistException>(() => container.Resolve<ISeasonLiker>().Like(NewId(), series.Id, season.Id, true));
            // An unknown episode in an existing series and season must raise exactly
            // `System.Exception`.
            Assert.Throws<Exception>(() => container.Resolve<IEpisodeLiker>().Like(userId, series.Id, season.Id, NewId(), true));
            // A malformed user id must raise `NotSupportedException` even though the episode id is
            // also unknown.
            Assert.Throws<NotSupportedException>(() => container.Resolve<IEpisodeLiker>().Like("x", series.Id, season.Id, NewId(), true));
        }
    }
}
