/*
 * Integration tests for movie suggestions and tag preferences, run against the shared Mongo
 * database through the Unity container. Catalog stores one actor and six movies whose names and
 * tags end with a fresh GUID, so results can be filtered to this run. Tests create a user, record
 * notes or preferences through the noters and Prefer, then compare what the suggestion builders,
 * the pertinence score and the tag validator return. Read-backs go through User, which reloads the
 * stored account each time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Containers;
using Common.Core.Pertinences;
using Common.Core.Users.Preferences;
using Common.Core.Users.Preferences.Categories;
using Common.Core.Users.Suggestions;
using Common.Core.Users.Suggestions.Movies.Builders;
using Common.Core.Users.Tags;
using Common.Datas;
using Common.Exceptions;
using Common.Notes;
using Common.Providers.Users;
using Common.SharedObject;
using Common.SharedObject.Award;
using Common.SharedObject.Cinemas;
using Common.SharedObject.Conversations;
using Common.SharedObject.PersonBases;
using Common.SharedObject.Persons;
using Common.SharedObject.Questions;
using Common.Suggestions.Movies;
using MongoDB.Bson;
using NLog;
using Unity;
using Unity.Resolution;
using Xunit;

namespace Common.Tests.Suggestions
{
    public class SuggestionsTests
    {
        private static readonly IUnityContainer Container = UnityContainerCommon.GetContainer();
        /// <summary>
        /// A Unity override for the constructor parameter named logger, passed to Resolve where a
        /// handler needs it.
        /// </summary>
        private static readonly ParameterOverride Logger = new ParameterOverride("logger", LogManager.GetCurrentClassLogger());

        private static UserConversations User(string id) => Container.Resolve<IUserProvider>().GetUserByIdentifier(id);

        private static string NewUser()
        {
            var tag = Guid.NewGuid().ToString("N");
            // Returns the new account's id; the GUID in name and email gives each run a distinct
            // account.
            return MongoContext.Instance.UserConversationFactory.CreateAccount("U" + tag, "N", tag + "@mail.test", new byte[] { 1 }, new byte[] { 2 });
        }

        /// <summary>A projected movie with a promotional photo (the ones the suggestion keeps) unless prepare says otherwise</summary>
        private static Cinema NewMovie(string category, string[] tags, int yearsAgo, Actor actor = null, Action<Cinema> prepare = null)
        {
            var tag = Guid.NewGuid().ToString("N");
            // ReleaseDate is yearsAgo years before now, so a negative value gives a movie not yet
            // out, as Future uses.
            var movie = new Cinema { Id = ObjectId.GenerateNewId().ToString(), Name = "M" + tag, Link = "/movie/" + tag, Photo = "p.jpg",
                ReleaseDate = DateTime.UtcNow.AddYears(-yearsAgo), Tags = tags.ToList() };
            movie.Categories.Add(new CategoryBase { Name = category });
            movie.Photos.Add(new PhotoWithPersons { Image = "promo.jpg" });
            if (actor != null) movie.Actors.Add(actor);
            // prepare runs before the insert, so its changes are what is stored.
            prepare?.Invoke(movie);
            MongoContext.Instance.CinemaFactory.Add(movie);
            return movie;
        }

        /// <summary>
        /// The handler is resolved per call with the PreferenceType as its type override, so tags
        /// and categories share AddCategory.
        /// </summary>
        private static void Prefer(string userId, PreferenceType type, string label, int degree) =>
            Container.Resolve<IUserPreferencesHandler>(new ParameterOverride("type", type)).AddCategory(userId, label, degree);

        /// <summary>
        /// Six movies in one category, each set up to exercise one inclusion rule, plus a favourite
        /// actor playing in Noted and Suggested.
        /// </summary>
        private class Catalog
        {
            public string Tag = Guid.NewGuid().ToString("N");
            public string Category => "Cat" + Tag;
            public string T1 => "t1" + Tag;
            public string T2 => "t2" + Tag;
            public Actor Favorite;
            public Cinema Noted, Suggested, Newer, NoPhoto, Future, OtherTag;

            public Catalog()
            {
                Favorite = new Actor { Id = ObjectId.GenerateNewId().ToString(), FullName = "A" + Tag, Link = "/person/" + Tag };
                // The person record carries face.jpg, which the actor entry on the movies lacks;
                // the first test expects the suggested movie's actor to show it.
                MongoContext.Instance.PersonFactory.Add(new Person { Id = Favorite.Id, FullName = Favorite.FullName, Link = Favorite.Link, Photo = "face.jpg" });
                Noted = NewMovie(Category, new[] { T1 }, 3, Favorite);
                Suggested = NewMovie(Category, new[] { T1, T2 }, 2, Favorite, a =>
                {
                    // One appointed award, one won with a padded name and one with an empty name,
                    // to check order, trimming and dropping.
                    a.Awards.Add(new AwardForFilm { Name = "Cannes", Items = { new AwardItem { Status = AwardType.appointed } } });
                    a.Awards.Add(new AwardForFilm { Name = " Oscar ", Items = { new AwardItem { Status = AwardType.won } } });
                    a.Awards.Add(new AwardForFilm { Name = "" });
                    a.DeepTags.Add(new DeepTag { Label = T1, CountIteration = 2 });
                });
                // Newer matches category and T1 with no actor; NoPhoto loses its promotional
                // photo; Future comes out next year; OtherTag has only T2.
                Newer = NewMovie(Category, new[] { T1 }, 1);
                NoPhoto = NewMovie(Category, new[] { T1 }, 1, null, a => a.Photos.Clear());
                Future = NewMovie(Category, new[] { T1 }, -1);
                OtherTag = NewMovie(Category, new[] { T2 }, 1);
            }
        }

        [Fact]
        public void UserWithNotesAndPreferencesGetsTheMoviesActorsAwardsAndTagsOfHisTastes()
        {
            var catalog = new Catalog();
            var userId = NewUser();
            // Records a 4 for the favourite actor on Noted, tying this user to that actor.
            Container.Resolve<IMovieActorNoter>(Logger).Note(userId, catalog.Noted.Id, null, 4, catalog.Favorite.Link);
            Prefer(userId, PreferenceType.Category, catalog.Category, 4);
            // The same tag padded at degree 2 and then upper-cased at degree 3 must end as one
            // entry T1:3: labels are trimmed, compared without case, and the later degree wins.
            Prefer(userId, PreferenceType.Tag, " " + catalog.T1 + " ", 2);
            Prefer(userId, PreferenceType.Tag, catalog.T1.ToUpper(), 3);
            Assert.Equal(new[] { catalog.T1 + ":3" }, User(userId).TagsLikedForMovies.Elements.Select(a => a.Name + ":" + a.Degree));
            Assert.Equal(new[] { catalog.Category + ":4" }, User(userId).CategoriesLikedForMovies.Elements.Select(a => a.Name + ":" + a.Degree));

            var movies = Container.Resolve<ISuggestedUserMoviesBuilder>().GetMovies(userId, 0, 10);

            // Only Suggested and Newer remain: Noted, which the user rated, NoPhoto, Future and
            // OtherTag are left out, and Suggested ranks first although it is older.
            Assert.Equal(new[] { catalog.Suggested.Id, catalog.Newer.Id }, movies.Select(a => a.Movie.Id));
            var suggested = movies[0];
            // The favourite is listed once, with Noted as the movie the user rated for that actor.
            var actor = Assert.Single(suggested.Actors);
            Assert.Equal(catalog.Favorite.Link, actor.Actor.Link);
            Assert.Equal(catalog.Noted.Id, actor.Movies.Single().Movie.Id);
            // Won ranks before appointed, the padded Oscar is trimmed, the empty-named award is
            // dropped, and the image name ends in lower-case oscar.png.
            Assert.Equal(new[] { "Oscar", "Cannes" }, suggested.Awards.Select(a => a.Name));
            Assert.EndsWith("oscar.png", suggested.Awards[0].Image);
            // Tags split into the user's liked T1 and the remaining T2.
            Assert.Equal(new[] { catalog.T1 }, suggested.UserTags);
            Assert.Equal(new[] { catalog.T2 }, suggested.OtherTags);
            Assert.Empty(movies[1].Actors);
            Assert.Equal("face.jpg", suggested.Movie.Actors.Single().Photo);
            // Start 1 with count 1 returns just the second movie of the full list.
            Assert.Equal(new[] { catalog.Newer.Id }, Container.Resolve<ISuggestedUserMoviesBuilder>().GetMovies(userId, 1, 1).Select(a => a.Movie.Id));

            // The score is pinned exactly, so any change to its weighting fails here.
            Assert.Equal(200 + 20, Container.Resolve<IPertinenceUserForMovie>().GetPertinence(User(userId), catalog.Suggested));

            var setupper = Container.Resolve<IMoviesToSuggestCompileSetupper>();
            // Setup stores the same two movies, in GetMovies order, as links in MoviesToSuggest.
            setupper.Setup(userId);
            var compiled = User(userId).MoviesToSuggest;
            Assert.Equal(new[] { catalog.Suggested.Link, catalog.Newer.Link }, compiled.Items.Select(a => a.Link));
            // A second Setup right away keeps the CompileDate, so the compiled list is not
            // rebuilt.
            setupper.Setup(userId);
            Assert.Equal(compiled.CompileDate, User(userId).MoviesToSuggest.CompileDate);
        }

        [Fact]
        public void UserWithoutTastesGetsEveryProjectedMovieWithoutActorsNorUserTags()
        {
            var catalog = new Catalog();
            var userId = NewUser();

            // MinValue dates and null filters; only movies carrying a tag that ends with this
            // run's GUID are kept.
            var movies = Container.Resolve<IMoviesSuggestionProvider>().GetMovies(User(userId), DateTime.MinValue, DateTime.MinValue, null, null)
                .Where(a => a.GetTags().Any(b => b.EndsWith(catalog.Tag))).Select(a => a.Id);
            // Without notes Noted is back, while NoPhoto and Future stay out; both lists are
            // sorted since order is not tested here.
            Assert.Equal(new[] { catalog.Newer.Id, catalog.OtherTag.Id, catalog.Suggested.Id, catalog.Noted.Id }.OrderBy(a => a), movies.OrderBy(a => a));
            var suggested = Container.Resolve<ISuggestedUserMovieBuilder>().Build(User(userId), catalog.Suggested);
            Assert.Empty(suggested.Actors);
            Assert.Empty(suggested.UserTags);
            // With no liked actors or tags every tag lands in OtherTags, and the score below is 0.
            Assert.Equal(new[] { catalog.T1, catalog.T2 }, suggested.OtherTags);
            Assert.Equal(0, Container.Resolve<IPertinenceUserForMovie>().GetPertinence(User(userId), catalog.Suggested));
            // The tag validator fails for a user with no tag preferences.
            Assert.False(Container.Resolve<IUserTagsValidator>(Logger).Validate(User(userId)));
        }

        [Fact]
        public void TagsAreListedWithTheUserChoicesAndTheOthersSuggested()
        {
            var catalog = new Catalog();
            var userId = NewUser();
            Prefer(userId, PreferenceType.Tag, catalog.T1, 3);
            // Samples for T1 are Suggested, a bare movie without a photo, and Suggested again.
            MongoContext.Instance.QuestionTagMoviesCollectionFactory.Add(new QuestionOnTagMovies { Id = ObjectId.GenerateNewId().ToString(), Element = catalog.T1, Position = 1,
                Samples = new List<Cinema> { catalog.Suggested, new Cinema { Link = "/movie/no-poster" }, catalog.Suggested } });
            MongoContext.Instance.QuestionTagMoviesCollectionFactory.Add(new QuestionOnTagMovies { Id = ObjectId.GenerateNewId().ToString(), Element = catalog.T2, Position = 2,
                Samples = new List<Cinema> { catalog.Newer } });

            // The user's tag list, filtered to this run and ordered by Position so T1 comes first.
            var tags = Container.Resolve<IUserEntityTagsBuilder>(Logger).GetTagsList(userId, 0, int.MaxValue).Where(a => a.Element.EndsWith(catalog.Tag)).OrderBy(a => a.Position).ToList();
            // T1 is selected at the preferred degree 3; T2 is listed unselected at 0.
            Assert.Equal(new[] { true, false }, tags.Select(a => a.Selected));
            Assert.Equal(new[] { 3.0, 0 }, tags.Select(a => a.Degree));
            // The duplicate Suggested appears once and the movie without a photo is dropped.
            Assert.Equal(new[] { catalog.Suggested.Link }, tags[0].Samples.Select(a => a.Link));
            // Samples come back without actors although Suggested has one.
            Assert.Empty(tags[0].Samples[0].Actors);

            // The suggestion builder leaves out tags the user already chose, so only T2 remains,
            // with Newer as its sample.
            var others = Container.Resolve<IEntityTagsSuggestionBuilder>(Logger).GetTagsList(userId, 0, int.MaxValue).Where(a => a.Element.EndsWith(catalog.Tag)).ToList();
            Assert.Equal(new[] { catalog.T2 }, others.Select(a => a.Element));
            Assert.Equal(new[] { catalog.Newer.Link }, others[0].Samples.Select(a => a.Link));
            // One tag preference is enough for the validator to pass.
            Assert.True(Container.Resolve<IUserTagsValidator>(Logger).Validate(User(userId)));
        }

        [Fact]
        public void UnknownOrMissingUsersAreRefused()
        {
            var unknown = ObjectId.GenerateNewId().ToString();
            // Each lookup by an unknown id gives UserNotExistException, the exact type
            // Assert.Throws requires.
            Assert.Throws<UserNotExistException>(() => Container.Resolve<ISuggestedUserMoviesBuilder>().GetMovies(unknown, 0, 10));
            Assert.Throws<UserNotExistException>(() => Container.Resolve<IMoviesToSuggestCompileSetupper>().Setup(unknown));
            Assert.Throws<UserNotExistException>(() => Prefer(unknown, PreferenceType.Tag, "t", 3));
            Assert.Throws<UserNotExistException>(() => Container.Resolve<IUserEntityTagsBuilder>(Logger).GetTagsList(unknown, 0, 10));
            Assert.Throws<UserNotExistException>(() => Container.Resolve<IEntityTagsSuggestionBuilder>(Logger).GetTagsList(unknown, 0, 10));
            // A null id gives ArgumentNullException rather than a lookup failure.
            Assert.Throws<ArgumentNullException>(() => Container.Resolve<ISuggestedUserMoviesBuilder>().GetMovies(null, 0, 10));
            // A fresh real user makes the empty label the only cause.
            Assert.Throws<ArgumentNullException>(() => Prefer(NewUser(), PreferenceType.Category, "", 3));
        }
    }
}
