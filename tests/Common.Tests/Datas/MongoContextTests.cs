/*
 * Checks the MongoContext factories against the live database. Users, movies, series and persons
 * are saved and read back by id, link or e-mail, and LINQ queries like those the factories build
 * are run through GetCollectionQuery. A GUID tag goes into every name, link and e-mail, so each
 * filter matches only what this run inserted into shared collections. Activities are added, read
 * back as their own data classes, and removed again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Core.Activities.Models;
using Common.Datas;
using Common.Datas.CollectionFactories.Activities;
using Common.SharedObject;
using Common.SharedObject.Cinemas;
using Common.SharedObject.Conversations;
using Common.SharedObject.ESeries;
using Common.SharedObject.PersonBases;
using Common.SharedObject.Persons;
using MongoDB.Bson;
using MongoDB.Driver.Linq;
using Xunit;

namespace Common.Tests.Datas
{
    public class MongoContextTests
    {
        private static string NewId() => ObjectId.GenerateNewId().ToString();

        [Fact]
        public void EntitiesAreSavedAndReadBackThroughTheirFactories()
        {
            var context = MongoContext.Instance;
            var tag = Guid.NewGuid().ToString("N");

            // The returned id is the key that GetUserByUserId takes. The e-mail check shows the
            // address was stored as given.
            var userId = context.UserConversationFactory.CreateAccount("Jean" + tag, "Dupont", tag + "@mail.test", new byte[] { 1 }, new byte[] { 2 });
            var user = context.UserConversationFactory.GetUserByUserId(userId);
            Assert.Equal("Jean" + tag, user.FirstName);
            Assert.True(context.UserConversationFactory.UserByEmailExist(tag + "@mail.test"));

            var movie = new Cinema { Id = NewId(), Name = "Movie " + tag, Link = "/movie/" + tag, ReleaseDate = new DateTime(2017, 5, 3) };
            movie.Actors.Add(new Actor { Id = NewId(), FullName = "Actor " + tag });
            movie.Comments.Add(new LocalComment { Id = Guid.NewGuid(), Commentator = userId, Comment = "nice", Date = DateTime.UtcNow });
            context.CinemaFactory.Add(movie);
            var movieRead = context.CinemaFactory.GetCinemaByUrl("/movie/" + tag);
            Assert.Equal(movie.Id, movieRead.Id);
            Assert.Equal("Actor " + tag, movieRead.Actors.Single().FullName);
            Assert.Equal(movie.Comments[0].Id, movieRead.Comments.Single().Id);
            // The driver returns DateTime values in UTC, so the value is turned back to local time
            // before comparing it with the local date that was saved.
            Assert.Equal(new DateTime(2017, 5, 3), movieRead.ReleaseDate.ToLocalTime().Date);

            var series = new Series { Id = NewId(), Name = "Series " + tag, Link = "/series/" + tag };
            var season = new Season { Id = NewId(), Name = "Season 1", Link = "/season/" + tag, Position = 1 };
            season.Episodes.Add(new Episode { Id = NewId(), Name = "Pilot", Link = "/episode/" + tag, Position = 1 });
            series.Seasons.Add(season);
            context.SeriesFactory.Add(series);
            // The season is found by its own link, which shows that a season and its episode
            // nested in a series can be looked up directly.
            var seasonRead = context.SeriesFactory.GetSeasonByUrl("/season/" + tag);
            Assert.Equal("Pilot", seasonRead.Episodes.Single().Name);

            var person = new Person { Id = NewId(), FullName = "Person " + tag, Link = "/person/" + tag };
            context.PersonFactory.Add(person);
            Assert.Equal(person.Id, context.PersonFactory.GetPersonByUrl("/person/" + tag).Id);
        }

        [Fact]
        public void QueriesOfTheKindsTheFactoriesUseRunOnTheServer()
        {
            var context = MongoContext.Instance;
            var tag = Guid.NewGuid().ToString("N");
            var names = new[] { "Charlie", "alpha", "Bravo" };
            foreach (var name in names)
            {
                var movie = new Cinema { Id = NewId(), Name = name + tag, Link = "/q/" + name + tag };
                // Only "alpha" gets the Drama tag, so the Any query below must match exactly one
                // movie.
                movie.Tags.Add(name == "alpha" ? "Drama" + tag : "comedy" + tag);
                context.CinemaFactory.Add(movie);
            }

            var query = context.CinemaFactory.GetCollectionQuery();
            Assert.Equal(3, query.Count(a => a.Link.StartsWith("/q/") && a.Name.EndsWith(tag)));
            Assert.Single(query.Where(a => a.Name.EndsWith(tag) && a.Tags.Any(t => t == "Drama" + tag)).ToList());
            // ToLower on both sides makes the match case-insensitive: "ALPHA" plus the tag finds
            // the movie stored as "alpha" plus the tag.
            Assert.Equal("alpha" + tag, query.First(a => a.Name.ToLower() == ("ALPHA" + tag).ToLower()).Name);
            // The sort compares ordinally, with upper case before lower: Bravo, Charlie, alpha.
            // Skip 1 then Take 1 gives Charlie, where a case-insensitive order would give Bravo.
            var page = query.Where(a => a.Name.EndsWith(tag)).OrderBy(a => a.Name).Skip(1).Take(1).ToList();
            Assert.Equal("Charlie" + tag, page.Single().Name);

            var userId = NewId();
            var movieId = NewId();
            var commentId = Guid.NewGuid();
            // Both activity kinds go into one collection. The read-back returns each as its own
            // class, which IsType and the is-check below confirm.
            context.Activities.Add(new CommentOnMovieData(new ActivityData { UserId = userId, Date = DateTime.UtcNow }) { MovieId = movieId, CommentId = commentId, CommentatorId = userId });
            context.Activities.Add(new LikeOnMovieData(new ActivityData { UserId = userId, Date = DateTime.UtcNow }) { MovieId = movieId, LikerId = userId });

            var activities = context.Activities.GetCollectionQuery().Where(a => a.UserId == userId).ToList();
            Assert.Equal(2, activities.Count);
            var comment = Assert.IsType<CommentOnMovieData>(activities.Single(a => a.Type == ActivityModelType.CommentOnMovie));
            Assert.Equal(commentId, comment.CommentId);
            Assert.Single(context.Activities.GetCollectionQuery().Where(a => a.UserId == userId && a is LikeOnMovieData).ToList());

            // RemoveLikeOnMovie selects by user and movie and leaves the comment, so one activity
            // remains. Removing by the comment's id then empties the user's activities.
            context.Activities.RemoveLikeOnMovie(userId, movieId);
            Assert.Single(context.Activities.GetCollectionQuery().Where(a => a.UserId == userId).ToList());
            context.Activities.Remove(comment.Id);
            Assert.False(context.Activities.GetCollectionQuery().Any(a => a.UserId == userId));
        }
    }
}
