/*
 * Integration tests for the comment handler that is registered under a name for each kind of
 * entity: movies, series, persons and news. Each test stores a new entity and creates a new
 * account in the shared Mongo context. It then adds a comment, a reply and a like, and reads them
 * back through the entity's provider. It also checks the copy kept in the user's profile (except
 * for news) and the activity log. After that it removes the reply and then the root comment, and
 * asserts that each of those stores is emptied again.
 */
using System;
using System.Linq;
using Common.Containers;
using Common.Datas;
using Common.Providers.FNews;
using Common.Providers.Movies;
using Common.Providers.Persons;
using Common.Providers._Series;
using Common.Providers.Users;
using Common.SharedObject.Cinemas;
using Common.SharedObject.ENews;
using Common.SharedObject.ESeries;
using Common.SharedObject.Persons;
using Common.Updaters.Comments;
using MongoDB.Bson;
using Unity;
using Xunit;

namespace Common.Tests.Comments
{
    public class EntityCommentHandlerTests
    {
        /// <summary>
        /// Returns a new Mongo ObjectId as a string. Each test's entity gets an id of its own, and
        /// a fresh id passed where an existing entity is expected matches nothing.
        /// </summary>
        private static string NewId() => ObjectId.GenerateNewId().ToString();

        private static string NewUser()
        {
            // The Guid tag keeps the login and e-mail of each account apart from those of earlier
            // calls and runs.
            var tag = Guid.NewGuid().ToString("N");
            // CreateAccount returns the user identifier string. The handlers take that string as
            // the user argument, and GetUserByIdentifier resolves it later.
            return MongoContext.Instance.UserConversationFactory.CreateAccount("U" + tag, "N", tag + "@mail.test", new byte[] { 1 }, new byte[] { 2 });
        }

        [Fact]
        public void MovieCommentIsAnsweredLikedAndRemoved()
        {
            var container = UnityContainerCommon.GetContainer();
            var tag = Guid.NewGuid().ToString("N");
            var movie = new Cinema { Id = NewId(), Name = "M" + tag, Link = "/movie/" + tag };
            MongoContext.Instance.CinemaFactory.Add(movie);
            var user = NewUser();
            // The interface is resolved under a registration name, the enum member's string form,
            // so each entity kind gets its own implementation behind the same
            // IEntityCommentHandler.
            var handler = container.Resolve<IEntityCommentHandler>(EntityCommentHandlerType.Movie.ToString());
            var movies = container.Resolve<IMoviesProvider>();
            var users = container.Resolve<IUserProvider>();
            var activities = container.Resolve<IUserActivitiesProvider>();

            // The order matters: the reply needs the root comment's id and the like targets it, so
            // AddComment must run first.
            var comment = handler.AddComment(user, movie.Id, "c1");
            var answer = handler.AddCommentToComment(movie.Id, comment.Id, user, "c2");
            handler.LikeComment(user, movie.Id, comment.Id, true);

            // Single() asserts there is exactly one top-level comment, so the reply is stored
            // inside the root's Comments and not as a sibling.
            var read = movies.GetMovieById(movie.Id).Comments.Single();
            Assert.Equal(answer.Id, read.Comments.Single().Id);
            Assert.Equal(user, read.Likes.Single().Liker);
            // The handler also writes a copy of the comment into the user's own entry for this
            // movie, and that copy must carry the same reply and like.
            var liked = users.GetUserByIdentifier(user).Movies.Elements.Single(a => a.Movie.Id == movie.Id).Comments.Single();
            Assert.Equal(answer.Id, liked.Comments.Single().Id);
            Assert.Equal(user, liked.Likes.Single().Liker);
            // Root comments and replies are logged under separate lookups: ExistByMovieCommentId
            // for the root, ExistByMovieRectionId for answers.
            Assert.True(activities.ExistByMovieCommentId(comment.Id));
            Assert.True(activities.ExistByMovieRectionId(answer.Id));
            // A reply to the reply, from a second new user, is logged as a reaction too, which
            // shows that replies at depth two are tracked.
            var nested = handler.AddCommentToComment(movie.Id, answer.Id, NewUser(), "c3");
            Assert.True(activities.ExistByMovieRectionId(nested.Id));

            // Passing false takes the like back. Afterwards the like list is empty both on the
            // movie and in the user's copy.
            handler.LikeComment(user, movie.Id, comment.Id, false);
            Assert.Empty(movies.GetMovieById(movie.Id).Comments.Single().Likes);
            // Elements.Single() needs no filter here because this newly created user has entries
            // for this one movie only.
            Assert.Empty(users.GetUserByIdentifier(user).Movies.Elements.Single().Comments.Single().Likes);

            // The arguments are the reply id, then the parent id, then the entity id, an order
            // unlike that of AddCommentToComment.
            handler.RemoveCommentFromComment(answer.Id, comment.Id, movie.Id);
            // The root's reply list is expected to be empty even though the nested reply c3 was
            // added beneath the removed answer.
            Assert.Empty(movies.GetMovieById(movie.Id).Comments.Single().Comments);
            Assert.Empty(users.GetUserByIdentifier(user).Movies.Elements.Single().Comments.Single().Comments);
            Assert.False(activities.ExistByMovieRectionId(answer.Id));

            // Remove takes the comment id before the entity id and clears the comment from the
            // movie, from the user's copy and from the activity log.
            handler.Remove(comment.Id, movie.Id);
            Assert.Empty(movies.GetMovieById(movie.Id).Comments);
            Assert.Empty(users.GetUserByIdentifier(user).Movies.Elements.Single().Comments);
            Assert.False(activities.ExistByMovieCommentId(comment.Id));
        }

        /// <summary>
        /// This runs the movie flow against the series handler, without the unlike step and the
        /// nested reply, reading back through GetSeriesId and the user's Series entries.
        /// </summary>
        [Fact]
        public void SeriesCommentIsAnsweredLikedAndRemoved()
        {
            var container = UnityContainerCommon.GetContainer();
            var tag = Guid.NewGuid().ToString("N");
            var series = new Series { Id = NewId(), Name = "S" + tag, Link = "/series/" + tag };
            MongoContext.Instance.SeriesFactory.Add(series);
            var user = NewUser();
            var handler = container.Resolve<IEntityCommentHandler>(EntityCommentHandlerType.Series.ToString());
            var provider = container.Resolve<ISeriesProvider>();
            var users = container.Resolve<IUserProvider>();
            var activities = container.Resolve<IUserActivitiesProvider>();

            var comment = handler.AddComment(user, series.Id, "c1");
            var answer = handler.AddCommentToComment(series.Id, comment.Id, user, "c2");
            handler.LikeComment(user, series.Id, comment.Id, true);

            var read = provider.GetSeriesId(series.Id).Comments.Single();
            Assert.Equal(answer.Id, read.Comments.Single().Id);
            Assert.Equal(user, read.Likes.Single().Liker);
            var liked = users.GetUserByIdentifier(user).Series.Elements.Single(a => a.Series.Id == series.Id).Comments.Single();
            Assert.Equal(answer.Id, liked.Comments.Single().Id);
            Assert.Equal(user, liked.Likes.Single().Liker);
            // Only the root comment's activity is checked here; reply activity is asserted in the
            // movie test alone.
            Assert.True(activities.ExistBySeriesCommentId(comment.Id));

            handler.RemoveCommentFromComment(answer.Id, comment.Id, series.Id);
            Assert.Empty(provider.GetSeriesId(series.Id).Comments.Single().Comments);
            Assert.Empty(users.GetUserByIdentifier(user).Series.Elements.Single().Comments.Single().Comments);

            handler.Remove(comment.Id, series.Id);
            Assert.Empty(provider.GetSeriesId(series.Id).Comments);
            Assert.Empty(users.GetUserByIdentifier(user).Series.Elements.Single().Comments);
            Assert.False(activities.ExistBySeriesCommentId(comment.Id));
        }

        /// <summary>
        /// This runs the same flow against the person handler, reading back through GetPersonById
        /// and the user's Persons entries.
        /// </summary>
        [Fact]
        public void PersonCommentIsAnsweredLikedAndRemoved()
        {
            var container = UnityContainerCommon.GetContainer();
            var tag = Guid.NewGuid().ToString("N");
            var person = new Person { Id = NewId(), FullName = "P" + tag, Link = "/person/" + tag };
            MongoContext.Instance.PersonFactory.Add(person);
            var user = NewUser();
            var handler = container.Resolve<IEntityCommentHandler>(EntityCommentHandlerType.Person.ToString());
            var provider = container.Resolve<IPersonsProvider>();
            var users = container.Resolve<IUserProvider>();
            var activities = container.Resolve<IUserActivitiesProvider>();

            var comment = handler.AddComment(user, person.Id, "c1");
            var answer = handler.AddCommentToComment(person.Id, comment.Id, user, "c2");
            handler.LikeComment(user, person.Id, comment.Id, true);

            var read = provider.GetPersonById(person.Id).Comments.Single();
            Assert.Equal(answer.Id, read.Comments.Single().Id);
            Assert.Equal(user, read.Likes.Single().Liker);
            var liked = users.GetUserByIdentifier(user).Persons.Elements.Single(a => a.Person.Id == person.Id).Comments.Single();
            Assert.Equal(answer.Id, liked.Comments.Single().Id);
            Assert.Equal(user, liked.Likes.Single().Liker);
            Assert.True(activities.ExistByPersonCommentId(comment.Id));

            handler.RemoveCommentFromComment(answer.Id, comment.Id, person.Id);
            Assert.Empty(provider.GetPersonById(person.Id).Comments.Single().Comments);
            Assert.Empty(users.GetUserByIdentifier(user).Persons.Elements.Single().Comments.Single().Comments);

            handler.Remove(comment.Id, person.Id);
            Assert.Empty(provider.GetPersonById(person.Id).Comments);
            Assert.Empty(users.GetUserByIdentifier(user).Persons.Elements.Single().Comments);
            Assert.False(activities.ExistByPersonCommentId(comment.Id));
        }

        /// <summary>
        /// News has no user-side copy to check, so this test asserts only the news document and the
        /// activity log.
        /// </summary>
        [Fact]
        public void NewsCommentIsAnsweredLikedAndRemoved()
        {
            var container = UnityContainerCommon.GetContainer();
            var news = new News { Id = NewId(), Title = "N" + Guid.NewGuid().ToString("N"), Date = DateTime.UtcNow };
            MongoContext.Instance.NewsCollectionFactory.Add(news);
            var user = NewUser();
            var handler = container.Resolve<IEntityCommentHandler>(EntityCommentHandlerType.News.ToString());
            var provider = container.Resolve<INewsProvider>();
            var activities = container.Resolve<IUserActivitiesProvider>();

            var comment = handler.AddComment(user, news.Id, "c1");
            var answer = handler.AddCommentToComment(news.Id, comment.Id, user, "c2");
            handler.LikeComment(user, news.Id, comment.Id, true);

            var read = provider.GetNews(news.Id).Comments.Single();
            Assert.Equal(answer.Id, read.Comments.Single().Id);
            Assert.Equal(user, read.Likes.Single().Liker);
            Assert.True(activities.ExistByNewsCommentId(comment.Id));

            handler.RemoveCommentFromComment(answer.Id, comment.Id, news.Id);
            Assert.Empty(provider.GetNews(news.Id).Comments.Single().Comments);
            handler.Remove(comment.Id, news.Id);
            Assert.Empty(provider.GetNews(news.Id).Comments);
            Assert.False(activities.ExistByNewsCommentId(comment.Id));
        }
    }
}
