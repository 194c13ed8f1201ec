/*
 * Integration tests for comments on seasons and episodes. Because these sit inside a series
 * document, every handler call carries the series id, the season id and, for episodes, the episode
 * id. The season and episode handlers are resolved by interface without a name, unlike the named
 * entity handler. Each flow test builds a series with one season holding one episode. It then adds
 * a comment, a reply and a like, checks the series, the nested copy in the user's profile and the
 * activity log, and removes the reply and then the root. A last test checks which exception each
 * handler throws for a malformed user id, an unknown entity or an unknown parent comment.
 */
using System;
using System.Linq;
using Common.Containers;
using Common.Datas;
using Common.Exceptions;
using Common.Providers._Series;
using Common.Providers.Users;
using Common.SharedObject.Cinemas;
using Common.SharedObject.ESeries;
using Common.Updaters._Series.Seasons;
using Common.Updaters._Series.Seasons.Episodes;
using Common.Updaters.Comments;
using MongoDB.Bson;
using Unity;
using Xunit;

namespace Common.Tests.Comments
{
    public class SeasonEpisodeCommentHandlerTests
    {
        private static string NewId() => ObjectId.GenerateNewId().ToString();

        private static string NewUser()
        {
            var tag = Guid.NewGuid().ToString("N");
            return MongoContext.Instance.UserConversationFactory.CreateAccount("U" + tag, "N", tag + "@mail.test", new byte[] { 1 }, new byte[] { 2 });
        }

        /// <summary>
        /// Builds a series with exactly one season holding exactly one episode, so the tests can
        /// use Seasons[0], Episodes[0] and Single(). The season and episode are attached before
        /// Add, so one insert stores the whole tree.
        /// </summary>
        private static Series NewSeries()
        {
            var tag = Guid.NewGuid().ToString("N");
            var series = new Series { Id = NewId(), Name = "S" + tag, Link = "/series/" + tag };
            var season = new Season { Id = NewId(), Name = "S1", Link = "/season/" + tag, Position = 1 };
            season.Episodes.Add(new Episode { Id = NewId(), Name = "E1", Link = "/episode/" + tag, Position = 1 });
            series.Seasons.Add(season);
            MongoContext.Instance.SeriesFactory.Add(series);
            return series;
        }

        [Fact]
        public void SeasonCommentIsAnsweredLikedAndRemoved()
        {
            var container = UnityContainerCommon.GetContainer();
            var series = NewSeries();
            var seasonId = series.Seasons[0].Id;
            var user = NewUser();
            var handler = container.Resolve<ISeasonCommentHandler>();
            var provider = container.Resolve<ISeriesProvider>();
            var users = container.Resolve<IUserProvider>();
            var activities = container.Resolve<IUserActivitiesProvider>();

            // The season handler takes the series id and season id before the user, while
            // LikeComment below puts the user first.
            var comment = handler.AddComment(series.Id, seasonId, user, "c1");
            var answer = handler.AddCommentToComment(series.Id, seasonId, comment.Id, user, "c2");
            handler.LikeComment(user, series.Id, seasonId, comment.Id, true);

            var read = provider.GetSeriesId(series.Id).Seasons.Single().Comments.Single();
            Assert.Equal(answer.Id, read.Comments.Single().Id);
            Assert.Equal(user, read.Likes.Single().Liker);
            // The user's copy is nested twice: the series entry, then SeasonLikeds matched by
            // season id, then its Comments.
            var liked = users.GetUserByIdentifier(user).Series.Elements.Single(a => a.Series.Id == series.Id).SeasonLikeds.Single(a => a.Season.Id == seasonId).Comments.Single();
            Assert.Equal(answer.Id, liked.Comments.Single().Id);
            Assert.Equal(user, liked.Likes.Single().Liker);
            Assert.True(activities.ExistBySeasonCommentId(comment.Id));

            // Removal takes the reply id and parent id first, then the series and season ids that
            // locate the comment list.
            handler.RemoveCommentFromComment(answer.Id, comment.Id, series.Id, seasonId);
            Assert.Empty(provider.GetSeriesId(series.Id).Seasons.Single().Comments.Single().Comments);
            Assert.Empty(users.GetUserByIdentifier(user).Series.Elements.Single().SeasonLikeds.Single().Comments.Single().Comments);

            handler.Remove(comment.Id, series.Id, seasonId);
            Assert.Empty(provider.GetSeriesId(series.Id).Seasons.Single().Comments);
            Assert.Empty(users.GetUserByIdentifier(user).Series.Elements.Single().SeasonLikeds.Single().Comments);
            Assert.False(activities.ExistBySeasonCommentId(comment.Id));
        }

        [Fact]
        public void EpisodeCommentIsAnsweredLikedAndRemoved()
        {
            var container = UnityContainerCommon.GetContainer();
            var series = NewSeries();
            var seasonId = series.Seasons[0].Id;
            var episodeId = series.Seasons[0].Episodes[0].Id;
            var user = NewUser();
            var handler = container.Resolve<IEpisodeCommentHandler>();
            var provider = container.Resolve<ISeriesProvider>();
            var users = container.Resolve<IUserProvider>();
            var activities = container.Resolve<IUserActivitiesProvider>();

            // The episode calls add the episode id after the season id, and the argument order
            // otherwise matches the season handler.
            var comment = handler.AddComment(series.Id, seasonId, episodeId, user, "c1");
            var answer = handler.AddCommentToComment(series.Id, seasonId, episodeId, comment.Id, user, "c2");
            handler.LikeComment(user, series.Id, seasonId, episodeId, comment.Id, true);

            var read = provider.GetSeriesId(series.Id).Seasons.Single().Episodes.Single().Comments.Single();
            Assert.Equal(answer.Id, read.Comments.Single().Id);
            Assert.Equal(user, read.Likes.Single().Liker);
            // The user copy for an episode sits three levels deep: series entry, season entry,
            // then EpisodeLikeds matched by episode id.
            var liked = users.GetUserByIdentifier(user).Series.Elements.Single(a => a.Series.Id == series.Id).SeasonLikeds.Single().EpisodeLikeds.Single(a => a.Episode.Id == episodeId).Comments.Single();
            Assert.Equal(answer.Id, liked.Comments.Single().Id);
            Assert.Equal(user, liked.Likes.Single().Liker);
            Assert.True(activities.ExistByEpisodeCommentId(comment.Id));

            handler.RemoveCommentFromComment(answer.Id, comment.Id, series.Id, seasonId, episodeId);
            Assert.Empty(provider.GetSeriesId(series.Id).Seasons.Single().Episodes.Single().Comments.Single().Comments);
            Assert.Empty(users.GetUserByIdentifier(user).Series.Elements.Single().SeasonLikeds.Single().EpisodeLikeds.Single().Comments.Single().Comments);

            // Removing the root must empty the episode's comments, the user's episode copy and the
            // episode activity entry.
            handler.Remove(comment.Id, series.Id, seasonId, episodeId);
            Assert.Empty(provider.GetSeriesId(series.Id).Seasons.Single().Episodes.Single().Comments);
            Assert.Empty(users.GetUserByIdentifier(user).Series.Elements.Single().SeasonLikeds.Single().EpisodeLikeds.Single().Comments);
            Assert.False(activities.ExistByEpisodeCommentId(comment.Id));
        }

        [Fact]
        public void BadIdentifiersUnknownEntitiesAndParentCommentsAreRefused()
        {
            var container = UnityContainerCommon.GetContainer();
            var user = NewUser();
            var series = NewSeries();
            var tag = Guid.NewGuid().ToString("N");
            var movie = new Cinema { Id = NewId(), Name = "M" + tag, Link = "/movie/" + tag };
            MongoContext.Instance.CinemaFactory.Add(movie);
            var movies = container.Resolve<IEntityCommentHandler>(EntityCommentHandlerType.Movie.ToString());
            var news = container.Resolve<IEntityCommentHandler>(EntityCommentHandlerType.News.ToString());
            var persons = container.Resolve<IEntityCommentHandler>(EntityCommentHandlerType.Person.ToString());
            var seriesHandler = container.Resolve<IEntityCommentHandler>(EntityCommentHandlerType.Series.ToString());
            var seasons = container.Resolve<ISeasonCommentHandler>();
            var episodes = container.Resolve<IEpisodeCommentHandler>();
            var seasonId = series.Seasons[0].Id;

            // A string that is not an ObjectId fails with NotSupportedException instead of a "not
            // exist" error.
            Assert.Throws<NotSupportedException>(() => movies.AddComment("not-an-id", movie.Id, "c"));
            // The news id here matches no stored news, yet NotSupportedException is still
            // expected, so the malformed user id is rejected before the news lookup.
            Assert.Throws<NotSupportedException>(() => news.AddComment("not-an-id", NewId(), "c"));
            Assert.Throws<NotSupportedException>(() => seasons.LikeComment("not-an-id", series.Id, seasonId, Guid.NewGuid(), true));
            // With a valid user and a fresh ObjectId that matches no movie, the handler raises the
            // exception for its own entity kind.
            Assert.Throws<MovieNotExistException>(() => movies.AddComment(user, NewId(), "c"));
            Assert.Throws<PersonNotExistException>(() => persons.AddComment(user, NewId(), "c"));
            Assert.Throws<NewsNotExistException>(() => news.AddComment(user, NewId(), "c"));
            Assert.Throws<SeriesNotExistException>(() => seriesHandler.LikeComment(user, NewId(), Guid.NewGuid(), true));
            // The series exists but the season id does not, so the failure is reported at season
            // level and not series level.
            Assert.Throws<SeasonNotExistException>(() => seasons.LikeComment(user, series.Id, NewId(), Guid.NewGuid(), true));
            Assert.Throws<EpisodeNotExistException>(() => episodes.LikeComment(user, series.Id, seasonId, NewId(), Guid.NewGuid(), true));
            // Comment ids are Guids. A random Guid as the parent of a reply matches no comment on
            // an existing entity, and each handler reports this with its own comment exception.
            Assert.Throws<CommentMovieNotExistException>(() => movies.AddCommentToComment(movie.Id, Guid.NewGuid(), user, "c"));
            Assert.Throws<CommentSeriesNotExistException>(() => seriesHandler.AddCommentToComment(series.Id, Guid.NewGuid(), user, "c"));
            Assert.Throws<CommentSeasonNotExistException>(() => seasons.AddCommentToComment(series.Id, seasonId, Guid.NewGuid(), user, "c"));
            Assert.Throws<CommentEpisodeNotExistException>(() => episodes.AddCommentToComment(series.Id, seasonId, series.Seasons[0].Episodes[0].Id, Guid.NewGuid(), user, "c"));
            // Unlike the malformed string above, this user id is a well-formed ObjectId with no
            // account behind it, so UserNotExistException is expected.
            Assert.Throws<UserNotExistException>(() => movies.AddComment(NewId(), movie.Id, "c"));
        }
    }
}
