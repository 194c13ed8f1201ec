/*
 * Tests how activity feeds are read: one user's own activities, everyone's activities page by
 * page, a single activity, the activities on one movie, the feed of followed users, and the news
 * feed. Data is made through the same handlers the application uses, by users from NewUser, so
 * each feed reflects real writes. The ordering assertions expect newest-first output everywhere.
 * ActivitiesCollection makes both activity test classes run without parallelism.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Containers;
using Common.Core.Activities.Builders;
using Common.Core.Activities.Models;
using Common.Core.Activities.Models.Critics;
using Common.Core.Critics;
using Common.Core.FNews;
using Common.Core.Users.UserPosts.Builders;
using Common.Datas;
using Common.Exceptions;
using Common.SharedObject.Cinemas;
using Common.SharedObject.ENews;
using Common.SharedObject.ESeries;
using Common.SharedObject.Persons;
using Common.Updaters.Comments;
using Common.Updaters.Likers;
using Common.Updaters.Users;
using MongoDB.Bson;
using NLog;
using Unity;
using Unity.Resolution;
using Xunit;

namespace Common.Tests.Activities
{
    /// <summary>
    /// The feed of everyone's activities and IsolatedActivitiesDeletor (which rewrites every user) read or change the data of all tests:
    /// these tests run alone, after the parallel ones
    /// </summary>
    [CollectionDefinition(nameof(ActivitiesCollection), DisableParallelization = true)]
    public class ActivitiesCollection
    {
    }

    [Collection(nameof(ActivitiesCollection))]
    public class ActivityFeedTests
    {
        private static readonly IUnityContainer Container = UnityContainerCommon.GetContainer();
        private static ParameterOverride Logger => new ParameterOverride("logger", LogManager.GetCurrentClassLogger());
        private static string NewId() => ObjectId.GenerateNewId().ToString();

        /// <summary>
        /// Internal so that ActivityDeletionTests can reuse it; the tag makes the name and email
        /// unique, and the returned id is what every handler takes as the user.
        /// </summary>
        internal static string NewUser()
        {
            var tag = Guid.NewGuid().ToString("N");
            return MongoContext.Instance.UserConversationFactory.CreateAccount("U" + tag, "Feed", tag + "@mail.test", new byte[] { 1 }, new byte[] { 2 });
        }

        /// <summary>
        /// Resolves the builder registered under the type's name, passing the logger override.
        /// </summary>
        private static IUserActivitiesBuilder Feed(UserActivitiesBuilderType type) => Container.Resolve<IUserActivitiesBuilder>(type.ToString(), Logger);

        /// <summary>
        /// Alice comments on a movie, likes it and posts; Bob then comments on a series, likes a
        /// person and critiques the movie, in that order.
        /// </summary>
        [Fact]
        public void FeedOfSeveralActivityTypesIsReadInEachWay()
        {
            var tag = Guid.NewGuid().ToString("N");
            var movie = new Cinema { Id = NewId(), Name = "M" + tag, Link = "/movie/" + tag };
            MongoContext.Instance.CinemaFactory.Add(movie);
            var series = new Series { Id = NewId(), Name = "S" + tag, Link = "/series/" + tag };
            MongoContext.Instance.SeriesFactory.Add(series);
            var person = new Person { Id = NewId(), Name = "P" + tag, Link = "/person/" + tag };
            MongoContext.Instance.PersonFactory.Add(person);
            var alice = NewUser();
            var bob = NewUser();

            var comment = Container.Resolve<IEntityCommentHandler>(EntityCommentHandlerType.Movie.ToString()).AddComment(alice, movie.Id, "c1");
            Container.Resolve<IEntityLiker>(EntityLikerType.Movie.ToString()).Like(alice, movie.Id);
            var post = (UserPostResponse)Container.Resolve<IUserPostHandler>(Logger).Build(alice, "T" + tag, "post");
            Container.Resolve<IEntityCommentHandler>(EntityCommentHandlerType.Series.ToString()).AddComment(bob, series.Id, "c2");
            Container.Resolve<IEntityLiker>(EntityLikerType.Person.ToString()).Like(bob, person.Id);
            Container.Resolve<INoteCriticFilmHandler>(CriticFilmType.Movie.ToString(), Logger).CriticFilm(bob, movie.Id, null, 4, "good");

            var own = Feed(UserActivitiesBuilderType.UserOnly).GetActivityDatas(alice, 0, 10);
            // The own feed is newest first, the reverse of creation: post, like, comment.
            Assert.Equal(new[] { ActivityModelType.UserPost, ActivityModelType.LikeOnMovie, ActivityModelType.CommentOnMovie }, own.Select(a => a.Type));
            Assert.Equal(post.UserPost.Id, Assert.IsType<UserPostResponse>(own[0]).UserPost.Id);
            var liked = Assert.IsType<LikeOnMovieResponse>(own[1]);
            // Comparing tuples checks three fields in one assertion.
            Assert.Equal((movie.Id, alice, alice), (liked.Movie.Id, liked.Liker.Id, liked.Like.Liker));
            var commented = Assert.IsType<CommentOnMovieResponse>(own[2]);
            Assert.Equal((movie.Name, alice, comment.Id), (commented.Movie.Name, commented.Commentator.Id, commented.Comment.Id));
            // The arguments are offset and count: offset 1, count 1 of [post, like, comment] gives
            // the like.
            Assert.Equal(ActivityModelType.LikeOnMovie, Feed(UserActivitiesBuilderType.UserOnly).GetActivityDatas(alice, 1, 1).Single().Type);

            var all = new List<ActivityResponse>();
            // The shared database holds other tests' activities, so pages of 6 are read and
            // filtered to Alice and Bob, dropping ids already kept; the cap of 120 stops after 20
            // pages if six are never found.
            for (var start = 0; all.Count < 6 && start < 120; start += 6)
            {
                all.AddRange(Container.Resolve<IAllUserActivitiesBuilder>(Logger).GetActivityResponses(start, 6).Where(a => (a.UserId == alice || a.UserId == bob) && all.All(b => b.Id != a.Id)).ToList());
            }
            // Bob's three activities come first, newest first, because they were made after
            // Alice's.
            Assert.Equal(new[] { ActivityModelType.CriticOnMovie, ActivityModelType.LikeOnPerson, ActivityModelType.CommentOnSeries }, all.Take(3).Select(a => a.Type));
            // Alice's part of everyone's feed matches her own feed in order.
            Assert.Equal(own.Select(a => a.Id), all.Skip(3).Select(a => a.Id));
            Assert.Equal(series.Id, Assert.IsType<CommentOnSeriesResponse>(all[2]).Series.Id);
            Assert.Equal(person.Id, Assert.IsType<LikeOnPersonResponse>(all[1]).Person.Id);

            // Bob's critic, read alone by his id, carries its movie, author and comment text.
            var critic = Assert.IsType<CriticOnMovieResponse>(Container.Resolve<IUserActivityBuilder>(Logger).GetActivityResponse(bob, all[0].Id));
            Assert.Equal((movie.Id, bob, "good"), (critic.Movie.Id, critic.CriticUser.Id, critic.Critic.Comment));

            var onMovie = Container.Resolve<IMovieCommentActivitiesBuilder>(Logger).GetActivities(alice, movie.Id, 0, 10);
            // Only the comment is returned for this movie; Alice's like on the same movie is not.
            Assert.Equal(comment.Id, Assert.IsType<CommentOnMovieResponse>(Assert.Single(onMovie)).Comment.Id);

            Container.Resolve<ISubscribtionsManager>(SubscribtionsManagerType.Users.ToString()).Subscribe(alice, bob);
            // Once Alice follows Bob, her community feed holds the same six ids, in the same
            // order, as everyone's feed.
            Assert.Equal(all.Select(a => a.Id), Feed(UserActivitiesBuilderType.UserCommunity).GetActivityDatas(alice, 0, 10).Select(a => a.Id));
        }

        [Fact]
        public void FeedRefusesUnknownUsersAndActivities()
        {
            var user = NewUser();
            // An unknown user id gives ArgumentNullException here, not UserNotExistException.
            Assert.Throws<ArgumentNullException>(() => Feed(UserActivitiesBuilderType.UserOnly).GetActivityDatas(NewId(), 0, 10));
            Assert.Throws<ArgumentNullException>(() => Feed(UserActivitiesBuilderType.UserCommunity).GetActivityDatas(null, 0, 10));
            // The single-activity builder checks the user first, then the activity.
            Assert.Throws<UserNotExistException>(() => Container.Resolve<IUserActivityBuilder>(Logger).GetActivityResponse(NewId(), NewId()));
            Assert.Throws<ActivityNotExistException>(() => Container.Resolve<IUserActivityBuilder>(Logger).GetActivityResponse(user, NewId()));
            Assert.Throws<ArgumentNullException>(() => Container.Resolve<IMovieCommentActivitiesBuilder>(Logger).GetActivities(NewId(), NewId(), 0, 10));
            // A new user who follows no one gets an empty list, not an exception.
            Assert.Empty(Feed(UserActivitiesBuilderType.UserCommunity).GetActivityDatas(user, 0, 10));
        }

        [Fact]
        public void NewsFeedGivesTheValidNewsNewestFirstWithTheirCommentsAndLikes()
        {
            var user = NewUser();
            var tag = Guid.NewGuid().ToString("N");
            // Every news item of this run shares one title, so the page can be filtered to them;
            // the age in minutes sets the date.
            News NewNews(int age, string link, string content) => new News { Id = NewId(), Title = "N" + tag, Content = content, Link = link, Date = DateTime.UtcNow.AddMinutes(-age), Images = new List<string> { "/i.jpg" } };
            var newest = NewNews(1, "/news/a" + tag, "a");
            var older = NewNews(2, "/news/b" + tag, "b");
            // Inserted out of date order; the third item has no content, and the fourth repeats
            // older's link with an earlier date.
            foreach (var news in new[] { older, newest, NewNews(0, "/news/c" + tag, null), NewNews(3, "/news/b" + tag, "b2") })
            {
                MongoContext.Instance.NewsCollectionFactory.Add(news);
            }
            var comment = Container.Resolve<IEntityCommentHandler>(EntityCommentHandlerType.News.ToString()).AddComment(user, older.Id, "seen");
            Container.Resolve<IEntityLiker>(EntityLikerType.News.ToString()).Like(user, older.Id);
            newest.Content = "a, edited";
            // The edit is saved after insertion, so the page must show the updated text.
            Container.Resolve<Common.Updaters._News.INewsUpdater>().Update(newest);

            var page = Container.Resolve<INewsBuilder>().GetNews(user, 0, 20).Where(a => a.Title == "N" + tag).ToList();
            // Only newest and older come out, newest first; the item without content and the one
            // repeating a link are left out.
            Assert.Equal(new[] { newest.Id, older.Id }, page.Select(a => a.Id));
            Assert.Equal("a, edited", page[0].Content);
            Assert.Equal(comment.Id, page[1].Comments.Single().Id);
            Assert.Equal(user, page[1].Likes.Single().Liker);
            var feed = Feed(UserActivitiesBuilderType.UserOnly).GetActivityDatas(user, 0, 10);
            // The news like and comment also reach the user's own feed, the like first because it
            // is newer.
            Assert.Equal(older.Id, Assert.IsType<LikeOnNewsResponse>(feed[0]).News.Id);
            Assert.Equal(comment.Id, Assert.IsType<CommentOnNewsResponse>(feed[1]).Comment.Id);
            // Unlike the UserOnly feed, the news builder reports an unknown user as
            // UserNotExistException.
            Assert.Throws<UserNotExistException>(() => Container.Resolve<INewsBuilder>().GetNews(NewId(), 0, 20));
            Assert.Throws<ArgumentNullException>(() => Container.Resolve<INewsBuilder>().GetNews(null, 0, 20));
        }
    }
}
