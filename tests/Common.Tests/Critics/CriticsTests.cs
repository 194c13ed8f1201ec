/*
 * Integration tests for critics, each made of a note and an optional comment, on movies, series,
 * seasons and episodes, run against the MongoDB context and the shared Unity container. Each test
 * builds its own movie, its own one-season one-episode series and its own users with fresh
 * identifiers, so the tests can share one database without reading each other's data. Movie and
 * series handlers are resolved by name (the CriticFilmType as a string), while season and episode
 * handlers are resolved by type alone. Assertions read back the film document, the users' records
 * and their activities, because a critic, comment or like is expected to show up in each of them.
 */
using System;
using System.Linq;
using Common.Containers;
using Common.Core.Critics;
using Common.Core.Critics.Builders;
using Common.Core.Users.Critics;
using Common.Core.Users.Critics.Comments;
using Common.Core.Users.Critics.Likes;
using Common.Datas;
using Common.Exceptions;
using Common.Core.Activities.Models;
using Common.Datas.CollectionFactories.Activities;
using Common.Providers.Movies;
using Common.Providers.Users;
using Common.Providers._Series;
using Common.SharedObject;
using Common.SharedObject.Cinemas;
using Common.SharedObject.Conversations;
using Common.SharedObject.ESeries;
using MongoDB.Bson;
using NLog;
using Unity;
using Unity.Resolution;
using Xunit;

namespace Common.Tests.Critics
{
    public class CriticsTests
    {
        /// <summary>
        /// One container for the whole class; every handler, provider and builder below is resolved
        /// from it.
        /// </summary>
        private static readonly IUnityContainer Container = UnityContainerCommon.GetContainer();
        /// <summary>
        /// A property, not a field: each access builds a new override that fills the "logger"
        /// constructor argument of the handlers and builders that take one.
        /// </summary>
        private static ParameterOverride Logger => new ParameterOverride("logger", LogManager.GetCurrentClassLogger());
        private static string NewId() => ObjectId.GenerateNewId().ToString();

        /// <summary>
        /// The account gets a unique name and email so that repeated runs do not clash on them; the
        /// returned identifier is what the handlers take as the user id.
        /// </summary>
        private static string NewUser() =>
            MongoContext.Instance.UserConversationFactory.CreateAccount("U" + Guid.NewGuid().ToString("N"), "Critic", Guid.NewGuid().ToString("N") + "@mail.test", new byte[] { 1 }, new byte[] { 2 });

        /// <summary>
        /// Called again after updates (as bobRead is re-read below) so that assertions see the
        /// stored state of the user.
        /// </summary>
        private static UserConversations User(string id) => Container.Resolve<IUserProvider>().GetUserByIdentifier(id);

        /// <summary>
        /// Inserts a movie with a new ObjectId string and a random tag in its name and link; the
        /// returned object keeps that id for the calls under test.
        /// </summary>
        private static Cinema NewMovie()
        {
            var tag = Guid.NewGuid().ToString("N");
            var movie = new Cinema { Id = NewId(), Name = "Movie " + tag, Link = "/movie/" + tag };
            MongoContext.Instance.CinemaFactory.Add(movie);
            return movie;
        }

        /// <summary>
        /// The series has exactly one season and one episode, both at Position 1. The page and
        /// summary builders in later tests address them by these positions, while other tests take
        /// them as Seasons[0] and Episodes[0].
        /// </summary>
        private static Series NewSeries()
        {
            var tag = Guid.NewGuid().ToString("N");
            var series = new Series { Id = NewId(), Name = "Series " + tag, Link = "/series/" + tag };
            var season = new Season { Id = NewId(), Name = "Season 1", Link = "/season/" + tag, Position = 1 };
            season.Episodes.Add(new Episode { Id = NewId(), Name = "Pilot", Link = "/episode/" + tag, Position = 1 });
            series.Seasons.Add(season);
            MongoContext.Instance.SeriesFactory.Add(series);
            return series;
        }

        /// <summary>
        /// Writes one critic at each level and checks that it is stored on the film, on the
        /// author's user record and as an activity of the author.
        /// </summary>
        [Fact]
        public void CriticsAreWrittenOnMoviesSeriesSeasonsAndEpisodes()
        {
            var movie = NewMovie();
            var series = NewSeries();
            var season = series.Seasons[0];
            var episode = season.Episodes[0];
            var alice = NewUser();
            var bob = NewUser();

            var movieHandler = Container.Resolve<INoteCriticFilmHandler>(CriticFilmType.Movie.ToString(), Logger);
            var first = movieHandler.CriticFilm(alice, movie.Id, null, 4, "good");
            movieHandler.CriticFilm(bob, movie.Id, null, 2, "bad");
            // Same author with the id of her existing critic: the note 4 becomes 5 and the comment
            // changes, while the id stays first.Id and no second critic is added.
            movieHandler.CriticFilm(alice, movie.Id, first.Id, 5, "very good");
            Container.Resolve<INoteCriticFilmHandler>(CriticFilmType.Series.ToString(), Logger).CriticFilm(alice, series.Id, null, 3, "ok");
            Container.Resolve<ISeasonNoteCriticHandler>(Logger).CriticFilm(alice, series.Id, season.Id, null, 4, "season");
            Container.Resolve<IEpisodeCriticHandler>(Logger).CriticFilm(bob, series.Id, season.Id, episode.Id, null, 1, "episode");

            var movieRead = Container.Resolve<IMoviesProvider>().GetMovieById(movie.Id);
            // Alice's critic stays ahead of bob's even though she updated it after bob wrote his.
            Assert.Equal(new[] { 5.0, 2.0 }, movieRead.Critics.Select(a => a.Note));
            Assert.Equal("very good", movieRead.Critics.Single(a => a.Id == first.Id).Comment);
            var seriesRead = Container.Resolve<ISeriesProvider>().GetSeriesId(series.Id);
            Assert.Equal("ok", seriesRead.Critics.Single().Comment);
            Assert.Equal("season", seriesRead.Seasons[0].Critics.Single().Comment);
            Assert.Equal(1, seriesRead.Seasons[0].Episodes[0].Critics.Single().Note);

            var aliceRead = User(alice);
            // Alice's record holds her movie critic under the single movie element, with the same
            // id as on the movie.
            Assert.Equal(first.Id, aliceRead.Movies.Elements.Single().Critics.Single().Id);
            // Season and episode critics are kept on the user under the series element, nested in
            // SeasonLikeds and then EpisodeLikeds.
            Assert.Equal("season", aliceRead.Series.Elements.Single().SeasonLikeds.Single().Critics.Single().Comment);
            Assert.Equal("episode", User(bob).Series.Elements.Single().SeasonLikeds.Single().EpisodeLikeds.Single().Critics.Single().Comment);
            // Alice's movie critic (written, then updated), her series critic and her season
            // critic each yield exactly one activity of their type; bob's episode critic yields
            // one CriticOnEpisode.
            var activities = MongoContext.Instance.Activities.GetCollectionQuery().Where(a => a.UserId == alice).ToList();
            Assert.Equal(first.Id, activities.OfType<CriticOnMovieData>().Single().CriticId);
            Assert.Equal(series.Id, activities.OfType<CriticOnSeriesData>().Single().SeriesId);
            Assert.Equal(season.Id, activities.OfType<CriticOnSeasonData>().Single().SeasonId);
            Assert.Single(MongoContext.Instance.Activities.GetCollectionQuery().Where(a => a.UserId == bob && a.Type == ActivityModelType.CriticOnEpisode).ToList());
        }

        /// <summary>
        /// Alice writes one critic at each level and bob comments on and likes each of them; alice
        /// then answers and likes bob's movie comment. The state is checked on the films, on bob's
        /// record through the finders and in bob's activities, and part of it is then undone.
        /// </summary>
        [Fact]
        public void CriticsAreCommentedLikedAndFound()
        {
            var movie = NewMovie();
            var series = NewSeries();
            string seasonId = series.Seasons[0].Id, episodeId = series.Seasons[0].Episodes[0].Id;
            var alice = NewUser();
            var bob = NewUser();
            var movieCritic = Container.Resolve<INoteCriticFilmHandler>(CriticFilmType.Movie.ToString(), Logger).CriticFilm(alice, movie.Id, null, 4, "good").Id.Value;
            var seriesCritic = Container.Resolve<INoteCriticFilmHandler>(CriticFilmType.Series.ToString(), Logger).CriticFilm(alice, series.Id, null, 3, "ok").Id.Value;
            var seasonCritic = Container.Resolve<ISeasonNoteCriticHandler>(Logger).CriticFilm(alice, series.Id, seasonId, null, 4, "season").Id.Value;
            var episodeCritic = Container.Resolve<IEpisodeCriticHandler>(Logger).CriticFilm(alice, series.Id, seasonId, episodeId, null, 2, "episode").Id.Value;

            var movieComments = Container.Resolve<IFilmCriticCommentHandler>(CriticFilmType.Movie.ToString());
            // The critic's author comes first and the acting user comes after the critic id. The
            // season and episode likers take the season and episode ids after the acting user,
            // whereas the comment handlers take them before the critic id.
            var comment = movieComments.AddComment(alice, movie.Id, movieCritic, bob, "agree");
            // The answer is nested under bob's comment; unlike AddComment, the film and ids come
            // first and the author (alice) comes after them.
            var answer = movieComments.AddCommentToComment(movie.Id, movieCritic, comment.Id, alice, "thanks");
            movieComments.LikeComment(alice, movie.Id, movieCritic, comment.Id, true);
            Container.Resolve<IFilmCriticLiker>(CriticFilmType.Movie.ToString()).Like(alice, movie.Id, movieCritic, bob, true);
            var seriesComment = Container.Resolve<IFilmCriticCommentHandler>(CriticFilmType.Series.ToString()).AddComment(alice, series.Id, seriesCritic, bob, "series");
            Container.Resolve<IFilmCriticLiker>(CriticFilmType.Series.ToString()).Like(alice, series.Id, seriesCritic, bob, true);
            Container.Resolve<ISeasonCriticCommentHandler>().AddComment(alice, series.Id, seasonId, seasonCritic, bob, "season");
            Container.Resolve<ISeasonCriticLiker>().Like(alice, series.Id, seasonCritic, bob, seasonId, true);
            var episodeComment = Container.Resolve<IEpisodeCriticCommentHandler>().AddComment(alice, series.Id, seasonId, episodeId, episodeCritic, bob, "episode");
            Container.Resolve<IEpisodeCriticLiker>().Like(alice, series.Id, episodeCritic, bob, seasonId, episodeId, true);

            var critic = Container.Resolve<IMoviesProvider>().GetMovieById(movie.Id).Critics.Single();
            Assert.Equal(bob, critic.Likes.Single().Liker);
            var commentRead = critic.Comments.Single();
            // One comparison checks the comment text, who liked it (alice) and the text of its
            // only answer.
            Assert.Equal(new[] { "agree", alice, "thanks" }, new[] { commentRead.Comment, commentRead.Likes.Single().Liker, commentRead.Comments.Single().Comment });
            var seasonRead = Container.Resolve<ISeriesProvider>().GetSeriesId(series.Id).Seasons[0];
            Assert.Equal("season", seasonRead.Critics.Single().Comments.Single().Comment);
            Assert.Equal(bob, seasonRead.Episodes[0].Critics.Single().Likes.Single().Liker);
            var bobRead = User(bob);
            // The finders search bob's own record, which also exposes the critics he commented on
            // or liked, together with their comments and likes.
            Assert.Equal("agree", Container.Resolve<IUserFilmCriticFinder>(CriticFilmType.Movie.ToString()).Find(bobRead, movie.Id, movieCritic).Comments.Single().Comment);
            Assert.Equal(bob, Container.Resolve<IUserFilmCriticFinder>(CriticFilmType.Series.ToString()).Find(bobRead, series.Id, seriesCritic).Likes.Single().Liker);
            Assert.Equal("season", Container.Resolve<IUserSeasonCriticFinder>().Find(bobRead, series.Id, seasonId, seasonCritic).Comments.Single().Comment);
            Assert.Equal("episode", Container.Resolve<IUserEpisodeCriticFinder>().Find(bobRead, series.Id, seasonId, episodeId, episodeCritic).Comments.Single().Comment);
            // Each like and each comment by bob gives one activity of bob, eight types in all;
            // both sides are sorted because the order of the activities is not asserted.
            Assert.Equal(new[] { ActivityModelType.LikeOnCriticMovie, ActivityModelType.CommentOnCriticMovie, ActivityModelType.LikeOnCriticSeries, ActivityModelType.CommentOnCriticSeries,
                    ActivityModelType.LikeOnCriticSeason, ActivityModelType.CommentOnCriticSeason, ActivityModelType.LikeOnCriticEpisode, ActivityModelType.CommentOnCriticEpisode }.OrderBy(a => a),
                MongoContext.Instance.Activities.GetCollectionQuery().Where(a => a.UserId == bob).ToList().Select(a => a.Type).OrderBy(a => a));

            // The answer is removed before the comment that holds it; removal takes the comment id
            // first and the film and critic after.
            movieComments.RemoveCommentFromComment(answer.Id, comment.Id, movie.Id, movieCritic);
            movieComments.Remove(comment.Id, movie.Id, movieCritic);
            Container.Resolve<IFilmCriticLiker>(CriticFilmType.Movie.ToString()).Like(alice, movie.Id, movieCritic, bob, false);
            Container.Resolve<IEpisodeCriticCommentHandler>().Remove(episodeComment.Id, series.Id, seasonId, episodeId, episodeCritic);
            critic = Container.Resolve<IMoviesProvider>().GetMovieById(movie.Id).Critics.Single();
            Assert.Empty(critic.Comments);
            Assert.Empty(critic.Likes);
            bobRead = User(bob);
            Assert.Empty(Container.Resolve<IUserFilmCriticFinder>(CriticFilmType.Movie.ToString()).Find(bobRead, movie.Id, movieCritic).Comments);
            Assert.Empty(Container.Resolve<IUserEpisodeCriticFinder>().Find(bobRead, series.Id, seasonId, episodeId, episodeCritic).Comments);
            // Removing the movie comment, unliking the movie critic and removing the episode
            // comment also delete their activities: three types drop out and five remain.
            Assert.Equal(new[] { ActivityModelType.LikeOnCriticSeries, ActivityModelType.CommentOnCriticSeries, ActivityModelType.LikeOnCriticSeason, ActivityModelType.CommentOnCriticSeason, ActivityModelType.LikeOnCriticEpisode }.OrderBy(a => a),
                MongoContext.Instance.Activities.GetCollectionQuery().Where(a => a.UserId == bob).ToList().Select(a => a.Type).OrderBy(a => a));
        }

        /// <summary>
        /// Alice and bob both rate every level, and then the list and summary builders are checked
        /// on their pages, their counts and their averages.
        /// </summary>
        [Fact]
        public void CriticsAreListedByPageAndSummed()
        {
            var movie = NewMovie();
            var series = NewSeries();
            string seasonId = series.Seasons[0].Id, episodeId = series.Seasons[0].Episodes[0].Id;
            var alice = NewUser();
            var bob = NewUser();
            var movieHandler = Container.Resolve<INoteCriticFilmHandler>(CriticFilmType.Movie.ToString(), Logger);
            // Bob's movie note has no comment, so the summary below counts him as a noter but not
            // as a critic.
            movieHandler.CriticFilm(bob, movie.Id, null, 2, null);
            movieHandler.CriticFilm(alice, movie.Id, null, 4.5, "good");
            foreach (var user in new[] { alice, bob })
            {
                Container.Resolve<INoteCriticFilmHandler>(CriticFilmType.Series.ToString(), Logger).CriticFilm(user, series.Id, null, user == alice ? 5 : 3, "series");
                Container.Resolve<ISeasonNoteCriticHandler>(Logger).CriticFilm(user, series.Id, seasonId, null, user == alice ? 1 : 2, user == alice ? "season" : null);
                Container.Resolve<IEpisodeCriticHandler>(Logger).CriticFilm(user, series.Id, seasonId, episodeId, null, user == alice ? 4 : 3, null);
            }

            // Build(id, 0, 10) lists both users, with alice first although bob wrote his critic
            // first, and alice's comment as the principal critic.
            var movieCritics = Container.Resolve<IMovieCriticsResponseBuilder>(Logger).Build(movie.Id, 0, 10);
            Assert.Equal(new[] { alice, bob }, movieCritics.Select(a => a.CriticUser.Id));
            Assert.Equal("good", movieCritics[0].PrincipalCritic.Critic.Comment);
            // The arguments 1, 1 give a single entry, which holds bob's critic with note 2.
            var page = Container.Resolve<IMovieCriticsResponseBuilder>(Logger).Build(movie.Id, 1, 1).Single();
            Assert.Equal(2, page.Critics.Single().Critic.Note);
            Assert.Equal(2, Container.Resolve<ISeriesCriticsReponseBuilder>(Logger).Build(series.Id, 0, 10).Count);
            // The first number after the series id picks the season by position (9 matches none in
            // the last test); with paging 1, 1 the result is bob's entry.
            Assert.Equal(bob, Container.Resolve<ISeasonCriticsResponseBuilder>(Logger).Build(series.Id, 1, 1, 1).Single().CriticUser.Id);
            // Season 1, episode 1, then 0 and 5 return the critics of both users.
            Assert.Equal(2, Container.Resolve<IEpisodeCriticsResponseBuilder>(Logger).Build(series.Id, 1, 1, 0, 5).Count);

            var summary = Container.Resolve<IMovieCriticsSummaryResponseBuilder>(Logger).Build(movie.Id);
            // Movie notes 4.5 and 2 average to (4.5 + 2) / 2 = 3.25 over 2 noters; only alice's
            // note carries a comment, so CriticsCount is 1.
            Assert.Equal(new[] { 3.25, 2, 1 }, new[] { summary.GlobalCritic.Note, summary.GlobalCritic.NotersCount, summary.GlobalCritic.CriticsCount });
            Assert.Equal(new[] { 4.5, 2.0 }, summary.ItemCritics.Select(a => a.Note));
            // Series notes 5 and 3 average to (5 + 3) / 2 = 4.
            Assert.Equal(4, Container.Resolve<ISeriesCriticsSummaryResponseBuilder>(Logger).Build(series.Id).GlobalCritic.Note);
            // Both users noted season 1, but only alice left a comment, so it counts one critic.
            Assert.Equal(1, Container.Resolve<ISeasonCriticsSummaryResponseBuilder>(Logger).Build(series.Id, 1).GlobalCritic.CriticsCount);
            // Episode notes 4 and 3 average to (4 + 3) / 2 = 3.5.
            Assert.Equal(3.5, Container.Resolve<IEpisodeCriticsSummaryResponseBuilder>(Logger).Build(series.Id, 1, 1).GlobalCritic.Note);
        }

        /// <summary>
        /// Checks which errors refuse bad input and that nothing is written: the one accepted movie
        /// critic still holds note 4 at the end. Assert.Throws matches the exact exception type, so
        /// each Exception case must throw that base type and not a subclass.
        /// </summary>
        [Fact]
        public void CriticsOnUnknownUsersFilmsOrCriticsAreRefused()
        {
            var movie = NewMovie();
            var series = NewSeries();
            var alice = NewUser();
            var movieHandler = Container.Resolve<INoteCriticFilmHandler>(CriticFilmType.Movie.ToString(), Logger);
            var critic = movieHandler.CriticFilm(alice, movie.Id, null, 4, "good").Id.Value;

            Assert.Throws<ArgumentNullException>(() => movieHandler.CriticFilm(null, movie.Id, null, 4, "x"));
            Assert.Throws<SeriesNotExistException>(() => movieHandler.CriticFilm(alice, NewId(), null, 4, "x"));
            // A user id that is not an ObjectId string is refused with NotSupportedException,
            // while a well-formed but unknown id gives UserNotExistException.
            Assert.Throws<NotSupportedException>(() => movieHandler.CriticFilm("alice", movie.Id, null, 4, "x"));
            Assert.Throws<UserNotExistException>(() => movieHandler.CriticFilm(NewId(), movie.Id, null, 4, "x"));
            Assert.Throws<UserNotExistException>(() => Container.Resolve<IEpisodeCriticHandler>(Logger).CriticFilm(NewId(), series.Id, series.Seasons[0].Id, series.Seasons[0].Episodes[0].Id, null, 4, "x"));
            // An unknown season id under a known series throws the base Exception.
            Assert.Throws<Exception>(() => Container.Resolve<ISeasonNoteCriticHandler>(Logger).CriticFilm(alice, series.Id, NewId(), null, 4, "x"));
            var comments = Container.Resolve<IFilmCriticCommentHandler>(CriticFilmType.Movie.ToString());
            // An unknown critic gives MovieCriticNotExistException; a known critic with an unknown
            // comment gives CommentMovieCriticNotExistException.
            Assert.Throws<MovieCriticNotExistException>(() => comments.AddCommentToComment(movie.Id, Guid.NewGuid(), Guid.NewGuid(), alice, "x"));
            Assert.Throws<CommentMovieCriticNotExistException>(() => comments.AddCommentToComment(movie.Id, critic, Guid.NewGuid(), alice, "x"));
            Assert.Throws<SeriesCriticNotExistException>(() => Container.Resolve<IFilmCriticCommentHandler>(CriticFilmType.Series.ToString()).LikeComment(alice, series.Id, Guid.NewGuid(), Guid.NewGuid(), true));
            Assert.Throws<NotSupportedException>(() => Container.Resolve<IFilmCriticLiker>(CriticFilmType.Movie.ToString()).Like(alice, movie.Id, critic, "bob", true));
            // on an unknown critic, the comments and the likes are refused before anything is saved on the commenter's record
            var bob = NewUser();
            var unknownCritic = Guid.NewGuid();
            Assert.Throws<Exception>(() => comments.AddComment(alice, movie.Id, unknownCritic, bob, "x"));
            Assert.Throws<Exception>(() => Container.Resolve<IFilmCriticCommentHandler>(CriticFilmType.Series.ToString()).AddComment(alice, series.Id, unknownCritic, bob, "x"));
            Assert.Throws<Exception>(() => Container.Resolve<IFilmCriticLiker>(CriticFilmType.Movie.ToString()).Like(alice, movie.Id, unknownCritic, bob, true));
            var (seasonId, episodeId) = (series.Seasons[0].Id, series.Seasons[0].Episodes[0].Id);
            Assert.Throws<Exception>(() => Container.Resolve<IFilmCriticLiker>(CriticFilmType.Series.ToString()).Like(alice, series.Id, unknownCritic, bob, true));
            Assert.Throws<Exception>(() => Container.Resolve<ISeasonCriticCommentHandler>().AddComment(alice, series.Id, seasonId, unknownCritic, bob, "x"));
            Assert.Throws<Exception>(() => Container.Resolve<ISeasonCriticLiker>().Like(alice, series.Id, unknownCritic, bob, seasonId, true));
            Assert.Throws<Exception>(() => Container.Resolve<IEpisodeCriticCommentHandler>().AddComment(alice, series.Id, seasonId, episodeId, unknownCritic, bob, "x"));
            Assert.Throws<Exception>(() => Container.Resolve<IEpisodeCriticLiker>().Like(alice, series.Id, unknownCritic, bob, seasonId, episodeId, true));
            // The finders return null instead of throwing when bob's record has no such critic, so
            // the refused calls above left nothing on it.
            Assert.Null(Container.Resolve<IUserSeasonCriticFinder>().Find(User(bob), series.Id, seasonId, unknownCritic));
            Assert.Null(Container.Resolve<IUserEpisodeCriticFinder>().Find(User(bob), series.Id, seasonId, episodeId, unknownCritic));
            Assert.Null(Container.Resolve<IUserFilmCriticFinder>(CriticFilmType.Movie.ToString()).Find(User(bob), movie.Id, unknownCritic));
            Assert.Null(Container.Resolve<IUserFilmCriticFinder>(CriticFilmType.Series.ToString()).Find(User(bob), series.Id, unknownCritic));
            Assert.Throws<MovieNotExistException>(() => Container.Resolve<IMovieCriticsSummaryResponseBuilder>(Logger).Build(NewId()));
            // The series only has position 1, so season 9 and episode 9 match nothing.
            Assert.Throws<SeasonNotExistException>(() => Container.Resolve<ISeasonCriticsResponseBuilder>(Logger).Build(series.Id, 9, 0, 5));
            Assert.Throws<EpisodeNotExistException>(() => Container.Resolve<IEpisodeCriticsSummaryResponseBuilder>(Logger).Build(series.Id, 1, 9));
            Assert.Equal(4, Container.Resolve<IMoviesProvider>().GetMovieById(movie.Id).Critics.Single().Note);
        }
    }
}
