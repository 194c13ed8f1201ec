/*
 * Checks the activity rules through the shared container. Reducers trim movies, series, seasons,
 * episodes, persons and users to what activities carry. Extractors collect entity ids from mixed
 * activity lists. Each activity type must resolve to its response builder and, for most types, to
 * its deletor. Deletors must refuse to remove activities whose episode notes still exist. Only the
 * last test touches stored data, using EpisodeNoteTests' helpers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Containers;
using Common.Core._Series.Episodes.Notes;
using Common.Core.Activities.Builders;
using Common.Core.Activities.BulkLoaders;
using Common.Core.Activities.Deletors;
using Common.Core.Activities.Extractors;
using Common.Core.Activities.Models;
using Common.Core.Activities.Reducers;
using Common.Core.Users.Notifications;
using Common.Datas.CollectionFactories.Activities;
using Common.Providers.Users;
using Common.Resources;
using Common.SharedObject;
using Common.SharedObject.Cinemas;
using Common.SharedObject.Conversations;
using Common.SharedObject.ESeries;
using Common.SharedObject.PersonBases;
using Common.SharedObject.Persons;
using Common.Tests.Notes;
using NLog;
using Unity;
using Unity.Resolution;
using Xunit;

namespace Common.Tests.Parts
{
    public class ActivitiesRulesTests
    {
        private static readonly IUnityContainer Container = UnityContainerCommon.GetContainer();

        /// <summary>
        /// Builds count comments named "c0", "c1" and so on, enough to exceed the limits the
        /// reducers apply.
        /// </summary>
        private static List<LocalComment> Comments(int count) => Enumerable.Range(0, count).Select(i => new LocalComment { Comment = "c" + i }).ToList();

        [Fact]
        public void ReducersKeepWhatTheActivitiesShowAndDropTheRest()
        {
            // The movie has seven comments, an http and an https video link, one actor with a
            // photo and one without, and one director without a photo.
            var movie = new Cinema { Id = "m", Name = "M", Synopsis = "long", Comments = Comments(7), LocalCritics = new EvaluatePack(),
                Videos = new List<Video> { new Video { Link = "http://vimeo.test/1" }, new Video { Link = "https://YouTube.test/2" } },
                Actors = new List<Actor> { new Actor { FullName = "a", Photo = "a.jpg" }, new Actor { FullName = "b" } }, Directors = new List<Director> { new Director { FullName = "d" } } };
            var basic = movie.GetMovie();
            // GetMovie keeps the name, replaces the missing photo with MoviePosterEmpty, drops the
            // synopsis and cuts seven comments down to five.
            Assert.Equal(("M", ImagesResources.MoviePosterEmpty, null, 5), (basic.Name, basic.Photo, basic.Synopsis, basic.Comments.Count));
            // Of the two videos, only the https YouTube link survives.
            Assert.Equal(new[] { "https://YouTube.test/2" }, basic.Videos.Select(a => a.Link));
            // Only the actor with a photo is kept, and the director without one is dropped.
            Assert.Equal(new[] { "a" }, basic.Actors.Select(a => a.FullName));
            Assert.Empty(basic.Directors);
            // The basic reducer gives the result its own LocalCritics object instead of sharing
            // the movie's.
            Assert.NotSame(movie.LocalCritics, basic.LocalCritics);
            var withNote = Container.Resolve<IMovieDataReducer>(MovieDataReducerType.WithNote.ToString()).GetMovie(movie);
            // The WithNote reducer keeps both actors and leaves Photo null rather than using the
            // empty poster. It also shares LocalCritics with the source movie.
            Assert.Equal((2, (string)null), (withNote.Actors.Count, withNote.Photo));
            Assert.Same(movie.LocalCritics, withNote.LocalCritics);
            // With the https video removed, the remaining http link is kept, so in this case the
            // video filter does not empty the list.
            movie.Videos.RemoveAt(1);
            Assert.Single(movie.GetMovie().Videos);

            var series = new Series { Id = "s", Name = "S", Photo = "s.jpg", Comments = Comments(6), Seasons = new List<Season> { new Season() } }.GetSeries();
            // A series keeps its photo, is cut to five of six comments and loses its seasons,
            // whether as null or as an empty list.
            Assert.Equal(("s.jpg", 5, 0), (series.Photo, series.Comments.Count, series.Seasons?.Count ?? 0));
            var season = new Season { Id = "sa", Comments = Comments(2), Episodes = new List<Episode> { new Episode() } }.GetSeason();
            // A season without a photo gets the empty poster, keeps both of its comments and loses
            // its episodes.
            Assert.Equal((ImagesResources.MoviePosterEmpty, 2, 0), (season.Photo, season.Comments.Count, season.Episodes?.Count ?? 0));
            var episode = new Episode { Id = "e", Synopsis = "long", Photos = new List<PhotoWithPersons> { new PhotoWithPersons(), new PhotoWithPersons() } }.GetEpisode();
            // An episode keeps one of its two photos, loses its synopsis and ends with an empty,
            // non-null comment list.
            Assert.Equal((1, (string)null), (episode.Photos.Count, episode.Synopsis));
            Assert.Empty(episode.Comments);
            var person = new Person { Id = "p", FullName = "P", Biography = "long", Crafts = new List<string> { "actor" } }.GetPerson();
            Assert.Equal(("P", "actor", (string)null), (person.FullName, person.Crafts.Single(), person.Biography));

            var user = new UserConversations("Ada", "L", "ada@mail.test", new byte[] { 1 }, new byte[] { 2 }) { Id = "u" };
            user.Activities.Add(new ActivityData());
            // The user reducer keeps the id and email but clears the password hash and the
            // activity list.
            var reduced = Container.Resolve<IUserDataReducer>().GetUser(user);
            Assert.Equal(("u", "ada@mail.test"), (reduced.Id, reduced.Email.Email));
            Assert.True(reduced.PasswordHash == null && (reduced.Activities == null || reduced.Activities.Count == 0));
        }

        /// <summary>
        /// Each extractor must return its kind of ids in order of first appearance, with repeats
        /// such as c1, l1, m1 and s1 listed once.
        /// </summary>
        [Fact]
        public void ExtractorsPullEachKindOfIdOnceFromAMixedList()
        {
            // The parent's UserId is itself collected, which is why "owner" comes first in the
            // user list.
            var parent = new ActivityData { UserId = "owner" };
            var items = new IExtrableElement[]
            {
                new CommentOnMovieData(parent) { MovieId = "m1", CommentatorId = "c1" },
                new LikeOnMovieData(parent) { MovieId = "m1", LikerId = "l1" },
                new ReactionOnCommentCategoryData(parent) { MovieId = "m2", CategoryNoterId = "n1", CommentatorParentId = "c1", ReactionUserId = "r1" },
                new CommentOnSeriesData(parent) { SeriesId = "s1", CommentatorId = "c2" },
                new LikeOnEpisodeData(parent) { SeriesId = "s1", LikerId = "l1" },
                new LikeOnPersonData(parent) { PersonId = "p1", LikerId = "l2" },
                new LikeOnUserRankingData(parent) { UserRankingId = "rank1", LikerId = "l3" },
                new UserPostData(parent) { UserPostId = "post1" },
                new LikeOnNewsData(parent) { NewsId = "news1", LikerId = "l4" },
                new AskAdviceForMovieUserNotificationData(new UserNotificationData { UserId = "owner2" }) { MovieId = "m3", UserSender = "sender" },
            };
            // The extractor is resolved by the name of its entity type.
            IEntityIdsExtractor Extractor(ExtrableEntityType type) => Container.Resolve<IEntityIdsExtractor>(type.ToString());
            var expected = new Dictionary<ExtrableEntityType, string>
            {
                { ExtrableEntityType.User, "owner,c1,l1,n1,r1,c2,l2,l3,l4,owner2,sender" },
                { ExtrableEntityType.Movie, "m1,m2,m3" },
                { ExtrableEntityType.Series, "s1" },
                { ExtrableEntityType.Person, "p1" },
                { ExtrableEntityType.UserRanking, "rank1" },
                { ExtrableEntityType.UserPost, "post1" },
            };
            // string.Join makes this comparison order-sensitive, so both the content and the
            // first-seen order are checked.
            Assert.All(expected, a => Assert.Equal(a.Value, string.Join(",", Extractor(a.Key).GetEnityIds(items))));
            Assert.All(expected.Keys, a => Assert.Throws<ArgumentNullException>(() => Extractor(a).GetEnityIds(null)));

            var users = Extractor(ExtrableEntityType.User);
            // The extractor trusts Type and casts to the matching class. A LikeOnMovieData
            // labelled CommentOnMovie therefore fails with InvalidCastException, as does a base
            // notification labelled AdviseMovieTo.
            Assert.Throws<InvalidCastException>(() => users.GetEnityIds(new[] { new LikeOnMovieData(parent) { Type = ActivityModelType.CommentOnMovie } }));
            Assert.Throws<InvalidCastException>(() => users.GetEnityIds(new[] { new UserNotificationData { Type = UserNotificationType.AdviseMovieTo } }));
            // An enum value with no case raises ArgumentOutOfRangeException.
            Assert.Throws<ArgumentOutOfRangeException>(() => users.GetEnityIds(new[] { new UserNotificationData { Type = (UserNotificationType)99 } }));
        }

        [Fact]
        public void EachActivityTypeHasItsResponseBuilderAndEachDeletableOneItsDeletor()
        {
            // The overrides supply the constructor arguments that every builder may ask for, so a
            // single resolve call works for each type.
            var overrides = new ResolverOverride[]
            {
                new ParameterOverride("logger", LogManager.GetCurrentClassLogger()), new ParameterOverride("activity", new ActivityData()),
                new ParameterOverride("loaders", new List<IEnititiesBulkLoader>()),
            };
            // These types are expected to have no deletor registered.
            var kept = new[]
            {
                ActivityModelType.AddAsFavoriteMovie, ActivityModelType.AddAsMovieAreadyWatched, ActivityModelType.AddAsMovieToWatch,
                ActivityModelType.UserRanking, ActivityModelType.CommentOnUserRanking, ActivityModelType.LikeOnUserRanking,
                ActivityModelType.UserPost, ActivityModelType.CommentOnUserPost, ActivityModelType.LikeOnUserPost,
            };
            // the class names tell the type, give or take a "Note" (LikeOnEpisodeRole -> LikeOnEpisodeRoleNoteResponseBuilder)
            string Name(object a) => a.GetType().Name.Replace("Note", string.Empty);
            // Walks every value of ActivityModelType, so a new enum member fails this test until
            // it has a builder and either a deletor or a place in the kept list.
            foreach (var type in Enum.GetValues(typeof(ActivityModelType)).Cast<ActivityModelType>())
            {
                // Dropping "Note" lets both the type name and the class name match when only one
                // of them contains it.
                var key = type.ToString().Replace("Note", string.Empty);
                var builder = Container.Resolve<IActivityResponseBuilder>(type.ToString(), overrides);
                Assert.Equal(key + "ResponseBuilder", Name(builder));
                // The injected activity is a bare ActivityData, so each builder's cast to its own
                // data class fails. This shows that the builder reads the activity passed to it.
                Assert.Throws<InvalidCastException>(() => builder.CreateActivityResponse());
                if (kept.Contains(type))
                    Assert.Throws<ResolutionFailedException>(() => Container.Resolve<IUserActivityDeletor>(type.ToString()));
                else
                    Assert.Equal(key + "ActivityDeletor", Name(Container.Resolve<IUserActivityDeletor>(type.ToString())));
            }
        }

        /// <summary>
        /// Creates category and role notes on an episode, each liked and commented by a second
        /// user. It then asks the matching deletor to remove each resulting activity.
        /// </summary>
        [Fact]
        public void DeletorsKeepTheActivitiesOnLiveEpisodeNotes()
        {
            var series = EpisodeNoteTests.NewSeries();
            string se = series.Id, sa = series.Seasons[0].Id, ep = series.Seasons[0].Episodes[0].Id;
            var actor = series.Seasons[0].Episodes[0].Actors[0];
            string noter = EpisodeNoteTests.NewUser(), other = EpisodeNoteTests.NewUser();
            var categories = Container.Resolve<IEpisodeCategoryHandler>(EpisodeNoteTests.Logger);
            var category = categories.Note(noter, se, sa, ep, null, 4, "p", EvaluateElementType.Comedy).Id.Value;
            categories.Like(noter, se, sa, ep, category, other, true);
            categories.Comment(noter, se, sa, ep, category, other, "c");
            var roles = Container.Resolve<IEpisodeRoleHandler>(EpisodeNoteTests.Logger);
            var role = roles.Note(noter, se, sa, ep, actor.Link, null, 2, "p").Id.Value;
            roles.Like(noter, se, sa, ep, actor.Id, role, other, true);
            roles.Comment(noter, se, sa, ep, actor.Id, role, other, "c");

            var activities = new[] { noter, other }.Select(Container.Resolve<IUserProvider>().GetUserByIdentifier)
                .SelectMany(u => u.Activities.Select(a => (u, a))).ToList();
            // The two users hold six activities in all from the two notes, two likes and two
            // comments.
            Assert.Equal(6, activities.Count);
            // Every Delete call must return false while the notes exist, and the type name is the
            // failure message so a failing type can be identified.
            Assert.All(activities, a => Assert.False(Container.Resolve<IUserActivityDeletor>(a.a.Type.ToString()).Delete(a.u, a.a.Id), a.a.Type.ToString()));
        }
    }
}
