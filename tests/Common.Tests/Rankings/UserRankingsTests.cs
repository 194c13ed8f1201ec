/*
 * Tests the user ranking handler against the Mongo store. The first test builds, edits, likes,
 * comments and removes one movie ranking and checks the result through the response handler, the
 * ranking provider, the owner's and the commenter's user records, and the activity collection. The
 * second builds each of the 22 ranking kinds from real stored entities, then again with ids that
 * match nothing, which the validators must refuse. The third covers refusals for unknown users,
 * rankings and comments, and for an attempt to change a ranking's owner. Entities and accounts get
 * fresh ids or unique tags, so runs do not collide.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Containers;
using Common.Core.Activities.Models;
using Common.Core.Rankings.Builders;
using Common.Core.Users.UserRankings;
using Common.Core.Users.UserRankings.Builders;
using Common.Datas;
using Common.Datas.CollectionFactories.Activities;
using Common.Exceptions;
using Common.Providers.Users;
using Common.SharedObject.Cinemas;
using Common.SharedObject.ESeries;
using Common.SharedObject.PersonBases;
using Common.SharedObject.Persons;
using MongoDB.Bson;
using NLog;
using Unity;
using Unity.Resolution;
using Xunit;

namespace Common.Tests.Rankings
{
    public class UserRankingsTests
    {
        private static readonly IUnityContainer Container = UnityContainerCommon.GetContainer();
        /// <summary>
        /// Each access resolves a new handler with the constructor parameter named "logger"
        /// overridden.
        /// </summary>
        private static IUserRankingHandler Handler => Container.Resolve<IUserRankingHandler>(new ParameterOverride("logger", LogManager.GetCurrentClassLogger()));
        private static string NewId() => ObjectId.GenerateNewId().ToString();

        /// <summary>
        /// Creates an account with a unique login and mail address and returns its id.
        /// </summary>
        private static string NewUser() =>
            MongoContext.Instance.UserConversationFactory.CreateAccount("U" + Guid.NewGuid().ToString("N"), "Ranker", Guid.NewGuid().ToString("N") + "@mail.test", new byte[] { 1 }, new byte[] { 2 });

        /// <summary>
        /// Stores a movie whose name ends with tag. When actorId is given, that person is listed as
        /// an actor, which the by-actor rankings need in order to pass validation.
        /// </summary>
        private static Cinema NewMovie(string tag, string actorId = null)
        {
            var movie = new Cinema { Id = NewId(), Name = "Movie " + tag, Link = "/movie/" + Guid.NewGuid().ToString("N") };
            if (actorId != null)
                movie.Actors.Add(new Actor { Id = actorId, Role = "Hero" });
            MongoContext.Instance.CinemaFactory.Add(movie);
            return movie;
        }

        /// <summary>
        /// Returns one ranking of each of the 22 kinds, each with a single item. seriesId fills the
        /// context fields of the season, episode and actor rankings, while itemSeriesId fills the
        /// series items, so a caller can keep the context valid and spoil only the items.
        /// </summary>
        private static UserRanking[] AllTypes(string seriesId, string movieId, string itemSeriesId, string seasonId, string episodeId, string personId, string tag)
        {
            // These local functions build a new list on every call, so no two rankings share an
            // item list.
            List<UserRankingMovieItem> m() => new List<UserRankingMovieItem> { new UserRankingMovieItem { MovieId = movieId } };
            List<UserRankingSeriesItem> s() => new List<UserRankingSeriesItem> { new UserRankingSeriesItem { SeriesId = itemSeriesId } };
            List<UserRankingSeasonItem> se() => new List<UserRankingSeasonItem> { new UserRankingSeasonItem { SeriesId = seriesId, SeasonId = seasonId } };
            List<UserRankingEpisodeItem> e() => new List<UserRankingEpisodeItem> { new UserRankingEpisodeItem { SeriesId = seriesId, SeasonId = seasonId, EpisodeId = episodeId } };
            List<UserRankingRoleItem> r() => new List<UserRankingRoleItem> { new UserRankingRoleItem { PersonId = personId } };
            return new UserRanking[]
            {
                new UserMoviesRanking { Items = m() },
                new UserMoviesByDirectorRanking { Items = m(), Director = new Director { Id = personId } },
                new UserMoviesByActorRanking { Items = m(), Actor = new ActorBase { Id = personId } },
                new UserMoviesByYearRanking { Items = m(), Year = 2000 },
                new UserMoviesByTagRanking { Items = m(), Tag = tag },
                new UserSeriesRanking { Items = s() },
                new UserSeriesByCreatorRanking { Items = s(), Creator = new Creator { Id = personId } },
                new UserSeriesByYearRanking { Items = s(), Year = 2000 },
                new UserSeriesByActorRanking { Items = s(), Actor = new ActorBase { Id = personId } },
                new UserSeriesByTagRanking { Items = s(), Tag = tag },
                new UserSeasonsRanking { Items = se(), SeriesId = seriesId },
                new UserSeasonsByTagRanking { Items = se(), SeriesId = seriesId, Tag = tag },
                new UserSeasonsByActorRanking { Items = se(), SeriesId = seriesId, Actor = new ActorBase { Id = personId } },
                new UserEpisodesRanking { Items = e(), SeriesId = seriesId, SeasonId = seasonId },
                new UserEpisodesByActorRanking { Items = e(), SeriesId = seriesId, SeasonId = seasonId, Actor = new ActorBase { Id = personId } },
                new UserEpisodesByTagRanking { Items = e(), SeriesId = seriesId, SeasonId = seasonId, Tag = tag },
                new UserEpisodesByDirectorRanking { Items = e(), SeriesId = seriesId, SeasonId = seasonId, Director = new Director { Id = personId } },
                new UserActorsRanking { Items = new List<UserRankingPersonItem> { new UserRankingPersonItem { PersonId = personId } } },
                new UserActorsByMovieRanking { Items = r(), MovieId = movieId },
                new UserActorsBySeriesRanking { Items = r(), SeriesId = seriesId },
                new UserActorsBySeasonRanking { Items = r(), SeriesId = seriesId, SeasonId = seasonId },
                new UserActorsByEpisodeRanking { Items = r(), SeriesId = seriesId, SeasonId = seasonId, EpisodeId = episodeId },
            };
        }

        [Fact]
        public void RankingIsBuiltEditedLikedCommentedAndReadBack()
        {
            var alice = NewUser();
            var bob = NewUser();
            var m1 = NewMovie("one");
            var m2 = NewMovie("two");
            var handler = Handler;
            var ranking = new UserMoviesRanking { UserId = alice, Title = "Top" };
            ranking.Items.Add(new UserRankingMovieItem { MovieId = m2.Id, Position = 1 });
            ranking.Items.Add(new UserRankingMovieItem { MovieId = m1.Id, Position = 2 });
            // Build returns a response whose ranking equals the one passed in. From here on,
            // ranking.Id addresses the stored ranking.
            Assert.Equal(ranking, ((UserRankingResponse)handler.Build(ranking)).UserRanking);

            handler.Like(bob, ranking.Id, true);
            var comment = handler.CommentUserRanking(ranking.Id, bob, "nice");
            var answer = handler.AddCommentToComment(ranking.Id, comment.Id, alice, "thanks");
            handler.LikeComment(alice, ranking.Id, comment.Id, true);
            // Building again with an existing Id, the same owner and the same items updates that
            // ranking; the title changes to "Top 2".
            var edit = new UserMoviesRanking { Id = ranking.Id, UserId = alice, Title = "Top 2", Items = ranking.Items };
            handler.Build(edit);

            var read = Container.Resolve<IUserRankingResponseHandler>().GetUserRankingResponse(ranking.Id);
            Assert.Equal("Top 2", read.Ranking.Title);
            // Items keep their positions (m2 at 1, m1 at 2) and come back with movie names filled
            // in from the stored movies.
            Assert.Equal(new[] { m2.Name, m1.Name }, ((UserMoviesRanking)read.Ranking).Items.Select(a => a.MovieName));
            Assert.Equal(bob, read.Ranking.Likes.Single().Liker);
            Assert.Equal("thanks", read.Ranking.Comments.Single().Comments.Single().Comment);
            Assert.Equal(alice, read.Ranking.Comments.Single().Likes.Single().Liker);
            Assert.Equal(alice, read.User.Id);
            Assert.Equal("Top 2", Container.Resolve<IUserProvider>().GetUserByIdentifier(alice).Rankings.Single().Title);
            // Bob's like and comment are recorded as activities under the owner, alice.
            var activities = MongoContext.Instance.Activities.GetCollectionQuery().Where(a => a.UserId == alice).ToList();
            Assert.Equal(ranking.Id, activities.OfType<UserRankingData>().Single().UserRankingId);
            Assert.Equal(bob, activities.OfType<LikeOnUserRankingData>().Single().LikerId);
            Assert.Equal(comment.Id, activities.OfType<CommentOnUserRankingData>().Single().CommentId);
            var reply = handler.AddCommentToComment(ranking.Id, comment.Id, bob, "welcome");
            // Reads the copy of the ranking in bob's InterestedUserRankings: its single comment is
            // bob's "nice", and its Comments hold the replies made to it.
            Common.SharedObject.LocalComment BobsCopy() => Container.Resolve<IUserProvider>().GetUserByIdentifier(bob).InterestedUserRankings.Elements.Single().Comments.Single();
            // Bob's own reply must appear in that copy and disappear from it when removed.
            Assert.Equal(reply.Id, BobsCopy().Comments.Single().Id);
            handler.RemoveCommentFromComment(reply.Id, comment.Id, ranking.Id);
            Assert.Empty(BobsCopy().Comments);

            // Removal runs answer, comment, then like, and must empty the ranking, the activities
            // and the owner's interested copy.
            handler.RemoveCommentFromComment(answer.Id, comment.Id, ranking.Id);
            handler.Remove(comment.Id, ranking.Id);
            handler.Like(bob, ranking.Id, false);
            var after = Container.Resolve<IUserRankingsProvider>().GetUserRankings(new List<string> { ranking.Id }).Single();
            Assert.Empty(after.Comments);
            Assert.Empty(after.Likes);
            activities = MongoContext.Instance.Activities.GetCollectionQuery().Where(a => a.UserId == alice).ToList();
            Assert.Empty(activities.OfType<LikeOnUserRankingData>());
            Assert.Empty(activities.OfType<CommentOnUserRankingData>());
            Assert.Empty(Container.Resolve<IUserProvider>().GetUserByIdentifier(alice).InterestedUserRankings.Elements.Single().Comments);
        }

        [Fact]
        public void EveryRankingTypeIsBuiltWithItsEntitiesOrRefusedByItsValidator()
        {
            // The unique tag goes into every entity name and into each Tag field, so each stored
            // ranking's JSON can be searched for it.
            var tag = Guid.NewGuid().ToString("N");
            var user = NewUser();
            // The person acts in the movie, the episode and the season, so every by-actor ranking
            // finds a real role.
            var person = new Person { Id = NewId(), FullName = "Person " + tag, Link = "/person/" + tag };
            MongoContext.Instance.PersonFactory.Add(person);
            var movie = NewMovie(tag, person.Id);
            var episode = new Episode { Id = NewId(), Name = "Episode " + tag, Position = 1 };
            episode.Actors.Add(new Actor { Id = person.Id, Role = "Hero" });
            var season = new Season { Id = NewId(), Name = "Season " + tag, Position = 1 };
            season.Actors.Add(new Actor { Id = person.Id, Role = "Hero" });
            season.Episodes.Add(episode);
            var series = new Series { Id = NewId(), Name = "Series " + tag, Link = "/series/" + tag };
            series.Seasons.Add(season);
            // The series is stored with its season and episode nested inside it, so they are not
            // added on their own.
            MongoContext.Instance.SeriesFactory.Add(series);

            var handler = Handler;
            foreach (var ranking in AllTypes(series.Id, movie.Id, series.Id, season.Id, episode.Id, person.Id, tag))
            {
                ranking.UserId = user;
                handler.Build(ranking);
                var stored = Container.Resolve<IUserRankingsProvider>().GetUserRanking(ranking.Id);
                Assert.Equal(ranking.Type, stored.Type);
                // The ranking type is passed as the failure message, so a failure names the kind
                // that broke.
                Assert.True(stored.ToJson().Contains(tag), ranking.Type.ToString());
            }
            // All 22 kinds were built and kept on the user record.
            Assert.Equal(22, Container.Resolve<IUserProvider>().GetUserByIdentifier(user).Rankings.Count);

            // bad is a fresh id that matches nothing. It replaces every item and context id except
            // the ranking's series id.
            var bad = NewId();
            foreach (var ranking in AllTypes(series.Id, bad, bad, bad, bad, bad, tag))
            {
                ranking.UserId = user;
                // xUnit's Assert.Throws requires the exact type, so the validators must throw a
                // plain Exception whose message names the bad id.
                var refusal = Assert.Throws<Exception>(() => handler.Build(ranking));
                Assert.True(refusal.Message.Contains(bad), ranking.Type.ToString());
            }
            // The count is still 22, so no refused ranking was stored.
            Assert.Equal(22, Container.Resolve<IUserProvider>().GetUserByIdentifier(user).Rankings.Count);
        }

        [Fact]
        public void RankingActionsRefuseUnknownUsersRankingsAndComments()
        {
            var alice = NewUser();
            var handler = Handler;
            var ranking = new UserMoviesRanking { UserId = alice };
            ranking.Items.Add(new UserRankingMovieItem { MovieId = NewMovie("m").Id });
            handler.Build(ranking);
            var unknown = NewId();

            Assert.Throws<UserNotExistException>(() => handler.Build(new UserMoviesRanking { UserId = unknown }));
            Assert.Contains("userid must not be changed", Assert.Throws<Exception>(() => handler.Build(new UserMoviesRanking { Id = ranking.Id, UserId = NewUser(), Items = ranking.Items })).Message);
            Assert.Throws<UserRankingNotExistException>(() => handler.Like(alice, unknown, true));
            Assert.Throws<UserRankingNotExistException>(() => handler.CommentUserRanking(unknown, alice, "x"));
            // A user id that is not an ObjectId string raises NotSupportedException.
            Assert.Throws<NotSupportedException>(() => handler.CommentUserRanking(ranking.Id, "not-an-id", "x"));
            Assert.Throws<UserRankingCommentNotExistException>(() => handler.AddCommentToComment(ranking.Id, Guid.NewGuid(), alice, "x"));
            Assert.Throws<UserRankingCommentNotExistException>(() => handler.LikeComment(alice, ranking.Id, Guid.NewGuid(), true));
            Assert.Throws<UserRankingNotExistException>(() => Container.Resolve<IUserRankingResponseHandler>().GetUserRankingResponse(unknown));
            Assert.Equal(alice, Container.Resolve<IUserRankingsProvider>().GetUserRanking(ranking.Id).UserId);
        }
    }
}
