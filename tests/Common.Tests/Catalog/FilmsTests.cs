/*
 * Integration tests for the movie and series catalog. Each test stores documents through the
 * shared MongoContext, resolves services from the Unity container, and asserts on what those
 * services read back or merge. Every test keeps its data apart from earlier runs and from other
 * tests in three ways: a fresh Guid tag in names and links, a random year far from real data, and
 * new ObjectIds. Results are then filtered down to the test's own ids, so other stored documents
 * cannot change the expected strings. Nothing here deletes what it writes, so the collections keep
 * growing from run to run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Containers;
using Common.Core.Movies.Builders;
using Common.Core._Series;
using Common.Datas;
using Common.Datas.CollectionFactories.Cinemas;
using Common.Datas.CollectionFactories._Series;
using Common.Exceptions;
using Common.Factories;
using Common.Providers.Movies;
using Common.Providers._Series;
using Common.SharedObject;
using Common.SharedObject.Award;
using Common.SharedObject.Cinemas;
using Common.SharedObject.Conversations;
using Common.SharedObject.ESeries;
using Common.SharedObject.PersonBases;
using Common.Updaters.Movies;
using Common.Updaters._Series;
using MongoDB.Bson;
using MongoDB.Driver;
using NLog;
using Unity;
using Unity.Resolution;
using Xunit;

namespace Common.Tests.Catalog
{
    public class MoviesTests
    {
        /// <summary>
        /// Shared by both AddMovies callers. Next(2200, 9000) excludes its upper bound, so the
        /// years run from 2200 to 8999, beyond any real release date.
        /// </summary>
        private static readonly Random Random = new Random();

        // three movies of one year no other test uses: A (march, 5 seances), B (june, 9 seances), C (september, 1 seance)
        private static List<Cinema> AddMovies(string tag, int year, string actorId)
        {
            // Each tuple is (name letter, month, seance count). Suffixing Name and Link with the
            // tag makes link lookups hit only these movies. The dates are UTC midnight on the
            // first of the month.
            var movies = new[] { ("A", 3, 5), ("B", 6, 9), ("C", 9, 1) }.Select(a => new Cinema
            {
                Id = ObjectId.GenerateNewId().ToString(), Name = a.Item1 + tag, Link = "/movie/" + a.Item1 + tag,
                ReleaseDate = new DateTime(year, a.Item2, 1, 0, 0, 0, DateTimeKind.Utc), SeanceNumber = a.Item3,
            }).ToList();
            // The stored casing of "drama" and "Comedy" differs on purpose from the casing of the
            // later queries, so those queries also check that matching ignores case.
            movies[0].Tags.Add("drama" + tag);
            movies[1].Tags.Add("Comedy" + tag);
            movies[1].Categories.Add(new CategoryBase { Name = "Thriller" + tag });
            // A lists the person as actor and C lists the same id as director. GetMoviesWithPerson
            // therefore has to count both roles to return A and C.
            movies[0].Actors.Add(new Actor { Id = actorId, FullName = "Actor " + tag });
            movies[2].Directors.Add(new Director { Id = actorId, FullName = "Actor " + tag });
            // The movies are stored before returning, so callers can query them at once.
            movies.ForEach(MongoContext.Instance.CinemaFactory.Add);
            return movies;
        }

        [Fact]
        public void MoviesProviderAnswersEachQueryOnTheCatalog()
        {
            // The "N" format gives 32 hex digits with no hyphens, which keeps links free of extra
            // separators.
            var tag = Guid.NewGuid().ToString("N");
            var year = Random.Next(2200, 9000);
            var actorId = ObjectId.GenerateNewId().ToString();
            var movies = AddMovies(tag, year, actorId);
            var ids = movies.Select(a => a.Id).ToList();
            var links = movies.Select(a => a.Link).ToList();
            // Keeps only this test's movies and maps each one to the first letter of its name (A,
            // B or C). The input order is kept, so queries with no asserted order are sorted
            // first.
            string Names(IEnumerable<Cinema> list) => string.Join(",", list.Where(a => ids.Contains(a.Id)).Select(a => a.Name.Substring(0, 1)));
            var provider = UnityContainerCommon.GetContainer().Resolve<IMoviesProvider>();

            Assert.Equal(movies[1].Id, provider.GetMovieByUrl(links[1]).Id);
            Assert.Equal(links[2], provider.GetMovieById(ids[2]).Link);
            // Both the cached and the uncached lookups must return all three movies. They are
            // sorted by name because their order is not part of the check.
            Assert.Equal("A,B,C", Names(provider.GetMoviesByUrls(links).OrderBy(a => a.Name)));
            Assert.Equal("A,B,C", Names(provider.GetMoviesByUrlsFromCache(links).OrderBy(a => a.Name)));
            // The expected "B,A" is consistent with sorting by seance count descending (9, then
            // 5). C, with 1 seance, falls outside the page of 2.
            Assert.Equal("B,A", Names(provider.GetMoviesByUrls(links, 0, 2)));
            // The range from May to December excludes A (March). C (September) comes before B
            // (June), newest release first. The random year keeps other movies out of this range,
            // which matters because the skip of 1 on the next line applies to the whole result.
            Assert.Equal("C,B", Names(provider.GetMovies(new DateTime(year, 5, 1), new DateTime(year, 12, 1), 0, 10)));
            Assert.Equal("B", Names(provider.GetMovies(new DateTime(year, 5, 1), new DateTime(year, 12, 1), 1, 10)));
            Assert.Equal("A,C", Names(provider.GetMoviesByIds(new[] { ids[0], ids[2] }).OrderBy(a => a.Name)));
            // "DRAMA" matches the stored "drama", and "thriller" matches the stored "Thriller" on
            // the next line.
            Assert.Equal("A", Names(provider.GetMoviesByTags(new List<string> { "DRAMA" + tag }, 0, 10)));
            Assert.Equal("B", Names(provider.GetMoviesByCategories(new List<string> { "thriller" + tag }, 0, 10)));
            Assert.Equal("A,C", Names(provider.GetMoviesWithPerson(new List<string> { actorId }).OrderBy(a => a.Name)));
            // Sorted by seances: C has 1, A has 5, B has 9.
            Assert.Equal("C,A,B", Names(provider.GetMoviesByYear(year, 0, 10).OrderBy(a => a.SeanceNumber)));
            // Thriller is a category of B, not a tag, so GetMoviesByTag also searches categories.
            Assert.Equal("B", Names(provider.GetMoviesByTag("THRILLER" + tag, 0, 10)));
            Assert.Equal("A", Names(provider.GetMoviesByTag("Drama" + tag, 0, 10)));
            var yearStart = new DateTime(year, 1, 1);
            var yearEnd = new DateTime(year, 12, 31);
            // The results B and A show that the first list is matched against categories and the
            // second against tags. Both date bounds cover the whole year.
            Assert.Equal("B", Names(provider.GetMovies(new List<string> { "Thriller" + tag }, null, yearStart, yearEnd, MoviesSorterType.None, 0, 10)));
            Assert.Equal("A", Names(provider.GetMovies(null, new List<string> { "drama" + tag }, yearStart, yearEnd, MoviesSorterType.None, 0, 10)));
            // With both lists null there is no filter, and the sorter orders by seances ascending:
            // C, A, B.
            Assert.Equal("C,A,B", Names(provider.GetMovies(null, null, yearStart, yearEnd, MoviesSorterType.OrderBySeanceNumber, 0, 10)));

            // ProjectedMovie entries refer to movies by Link. A is marked ThisWeek and B is marked
            // AlwaysProjected.
            MongoContext.Instance.ProjectedMovies.Add(new ProjectedMovie { Link = links[0], Type = MovieProjectedType.ThisWeek });
            MongoContext.Instance.ProjectedMovies.Add(new ProjectedMovie { Link = links[1], Type = MovieProjectedType.AlwaysProjected });
            Assert.Contains(provider.GetMoviesProjectedThisWeek(), a => a.Id == ids[0]);
            // B is stored as AlwaysProjected, so the this-week list must leave it out.
            Assert.DoesNotContain(provider.GetMoviesProjectedThisWeek(), a => a.Id == ids[1]);
            // The page size of 10000 keeps A inside the page even though the collection holds
            // projected movies from earlier runs.
            Assert.Contains(provider.GetMoviesProjectedThisWeekPaging(0, 10000), a => a.Id == ids[0]);
            Assert.Contains(provider.GetProjectedMovies(0, 10000), a => a.Id == ids[1]);
        }

        [Fact]
        public void MoviesSorterBuilderOrdersByEachType()
        {
            // Each tuple is (seances, year), and Name is "seances/year", so every expected string
            // below shows the sort keys. These movies start in memory only, with no Id.
            var list = new[] { (5, 2003), (9, 2001), (1, 2002), (1, 2001) }
                .Select(a => new Cinema { SeanceNumber = a.Item1, ReleaseDate = new DateTime(a.Item2, 1, 1), Name = a.Item1 + "/" + a.Item2 }).ToList();
            var sorter = UnityContainerCommon.GetContainer().Resolve<IMoviesSorterBuilder>();
            // Traced on the list: OrderByRelease sorts by year, and the 2001 pair keeps input
            // order (9 before 1). OrderByReleaseAndSeanceNumber gives 1/2001, 1/2002, 5/2003,
            // 9/2001: seances first, then the year decides the tie at 1.
            // OrderByDescendingReleaseAndSeance puts 2003 and 2002 ahead of the 2001 pair, with 9
            // before 1.
            var expected = new Dictionary<MoviesSorterType, string>
            {
                { MoviesSorterType.None, "5/2003,9/2001,1/2002,1/2001" },
                { MoviesSorterType.OrderByRelease, "9/2001,1/2001,1/2002,5/2003" },
                { MoviesSorterType.OrderBySeanceNumber, "1/2002,1/2001,5/2003,9/2001" },
                { MoviesSorterType.OrderByReleaseAndSeanceNumber, "1/2001,1/2002,5/2003,9/2001" },
                { MoviesSorterType.OrderByDescendingSeanceNumber, "9/2001,5/2003,1/2002,1/2001" },
                { MoviesSorterType.OrderByDescendingReleaseAndSeance, "5/2003,1/2002,9/2001,1/2001" },
            };
            // This loop checks the overload that sorts an in-memory list.
            foreach (var item in expected)
            {
                Assert.Equal(item.Value, string.Join(",", sorter.GetList(list, item.Key).Select(a => a.Name)));
            }

            var tag = Guid.NewGuid().ToString("N");
            // The same four movies are stored with new Ids and share the tag as Link, so one query
            // selects exactly them.
            list.ForEach(a => { a.Id = ObjectId.GenerateNewId().ToString(); a.Link = tag; MongoContext.Instance.CinemaFactory.Add(a); });
            // Find returns an unexecuted query, so GetList applies the sort on the database side.
            var find = MongoContext.Instance.CinemaFactory.GetCollection().Find(a => a.Link == tag);
            // None is left out here because a find without a sort has no order that MongoDB
            // guarantees.
            foreach (var item in expected.Where(a => a.Key != MoviesSorterType.None))
            {
                // ToList runs the sorted query before the names are joined.
                Assert.Equal(item.Value, string.Join(",", sorter.GetList(find, item.Key).ToList().Select(a => a.Name)));
            }
        }

        [Fact]
        public void ScheduledProvidersGiveTheMoviesOfThisWeekAndTheRecentMostSeen()
        {
            var tag = Guid.NewGuid().ToString("N");
            // recent was released 10 days ago and old 3 months ago. Both have seance counts near
            // int.MaxValue, which ranks them above any other stored movie by seances.
            var recent = new Cinema { Id = ObjectId.GenerateNewId().ToString(), Name = "Recent" + tag, Link = "/recent/" + tag, ReleaseDate = DateTime.Now.AddDays(-10), SeanceNumber = int.MaxValue - 1 };
            var old = new Cinema { Id = ObjectId.GenerateNewId().ToString(), Name = "Old" + tag, Link = "/old/" + tag, ReleaseDate = DateTime.Now.AddMonths(-3), SeanceNumber = int.MaxValue - 1 };
            MongoContext.Instance.CinemaFactory.Add(recent);
            MongoContext.Instance.CinemaFactory.Add(old);
            // Only old gets a ThisWeek entry.
            MongoContext.Instance.ProjectedMovies.Add(new ProjectedMovie { Link = old.Link, Type = MovieProjectedType.ThisWeek });
            var container = UnityContainerCommon.GetContainer();

            // Scheduled providers are named registrations, keyed by the enum member's name.
            var thisWeek = container.Resolve<IMoviesScheduledProvider>(MoviesScheduledProviderType.ThisWeek.ToString()).GetMovies();
            Assert.Contains(thisWeek, a => a.Id == old.Id);
            Assert.DoesNotContain(thisWeek, a => a.Id == recent.Id);

            // recent has no ProjectedMovie entry, so the AlwaysProjected provider selects it from
            // its own data. It leaves out old, which is 3 months back, even though old has the
            // highest seance count.
            var alwaysProjected = container.Resolve<IMoviesScheduledProvider>(MoviesScheduledProviderType.AlwaysProjected.ToString()).GetMovies();
            Assert.Contains(alwaysProjected, a => a.Id == recent.Id);
            Assert.DoesNotContain(alwaysProjected, a => a.Id == old.Id);
        }

        [Fact]
        public void CompleteMovieBuilderGivesTheAwardsTheirImagesAndRefusesAnUnknownMovie()
        {
            var movie = new Cinema { Id = ObjectId.GenerateNewId().ToString(), Name = "Awarded", Link = "/awarded/" + Guid.NewGuid() };
            // The entries test normalization: " Oscar " has padding, there are two Golden Globe
            // entries (one with no items), and one entry has an empty name.
            movie.Awards.Add(new AwardForFilm { Name = " Oscar ", Items = new List<AwardItem> { new AwardItem { Status = AwardType.appointed } } });
            movie.Awards.Add(new AwardForFilm { Name = "Golden Globe", Items = new List<AwardItem> { new AwardItem { Status = AwardType.won } } });
            movie.Awards.Add(new AwardForFilm { Name = "Golden Globe" });
            movie.Awards.Add(new AwardForFilm { Name = "" });
            MongoContext.Instance.CinemaFactory.Add(movie);
            var builder = UnityContainerCommon.GetContainer().Resolve<ICompleteMovieBuilder>();

            var complete = builder.GetMovie(movie.Id);
            // The expectation shows names trimmed, the empty name dropped, the two Golden Globe
            // entries merged into one, and Golden Globe placed ahead of Oscar.
            Assert.Equal(new[] { "Golden Globe", "Oscar" }, complete.Awards.Select(a => a.Name));
            // IsType requires exactly the image-carrying award type. The file name is the award
            // name in lower case with spaces turned into dots.
            Assert.EndsWith("/Awards/golden.globe.png", Assert.IsType<AwardForFilmWithImage>(complete.Awards[0]).Image);
            Assert.EndsWith("/Awards/oscar.png", ((AwardForFilmWithImage)complete.Awards[1]).Image);

            // A null id is rejected by argument check. An unknown id raises the domain exception
            // on the next line.
            Assert.Throws<ArgumentNullException>(() => builder.GetMovie(null));
            Assert.Throws<MovieNotExistException>(() => builder.GetMovie(ObjectId.GenerateNewId().ToString()));
        }

        [Fact]
        public void MovieUpdatersSaveAndTheBatchOneMergesIntoTheStoredMovie()
        {
            var container = UnityContainerCommon.GetContainer();
            var normal = container.Resolve<IMovieUpdater>(EntityUpdaterType.Normal.ToString());
            var batch = container.Resolve<IMovieUpdater>(EntityUpdaterType.Batch.ToString());
            var tag = Guid.NewGuid().ToString("N");

            // With no Id, the normal updater inserts the movie. Reading it back by link gives the
            // assigned Id.
            var movie = new Cinema { Name = "Movie " + tag, Link = "/batch/" + tag };
            normal.Update(movie);
            var stored = MongoContext.Instance.CinemaFactory.GetCinemaByUrl(movie.Link);
            stored.Comments.Add(new LocalComment { Id = Guid.NewGuid(), Comment = "kept" });
            // This actor carries an evaluated item. The batch merge below keeps it even though the
            // scraped movie lists no actors.
            stored.Actors.Add(new Actor { Id = ObjectId.GenerateNewId().ToString(), FullName = "Noted", EvaluateElement = new EvaluatedElement { Items = new List<EvaluatedItem> { new EvaluatedItem() } } });
            normal.Update(stored);

            // The scraped movie has only name, link and synopsis. The batch updater merges it into
            // the stored document matched by Id, so the stored comments and actor survive.
            batch.Update(new Cinema { Id = stored.Id, Name = "Renamed " + tag, Link = movie.Link, Synopsis = "new" });
            var merged = container.Resolve<IMoviesProvider>().GetMovieById(stored.Id);
            Assert.Equal("Renamed " + tag, merged.Name);
            Assert.Equal("kept", merged.Comments.Single().Comment);
            Assert.Equal("Noted", merged.Actors.Single().FullName);

            // The batch updater needs an Id that already exists in the store.
            Assert.Throws<MovieNotExistException>(() => batch.Update(new Cinema { Id = ObjectId.GenerateNewId().ToString() }));
        }

        [Fact]
        public void UserMoviesProviderGivesTheMoviesOfEachListOfTheUser()
        {
            var tag = Guid.NewGuid().ToString("N");
            var movies = AddMovies(tag, Random.Next(2200, 9000), ObjectId.GenerateNewId().ToString());
            var context = MongoContext.Instance;
            // CreateAccount returns the new user's id, and the user is read back by that id so its
            // lists can be edited.
            var user = context.UserConversationFactory.GetUserByUserId(context.UserConversationFactory.CreateAccount("U" + tag, "L", tag + "@mail.test", new byte[] { 1 }, new byte[] { 2 }));
            // Builds a liked entry whose status history records the pattern's name, adds it to the
            // user's movie list, and returns it so the caller can attach comments, likes or
            // critics.
            MovieLiked Liked(Cinema movie, ElementFilmType pattern)
            {
                var liked = new MovieLiked { Movie = new FilmBase { Id = movie.Id, Link = movie.Link, Name = movie.Name } };
                liked.StatusHistoricalItems.Add(new FilmLikedStatusHistoricalItem(pattern.ToString()));
                user.Movies.Elements.Add(liked);
                return liked;
            }
            Liked(movies[0], ElementFilmType.AlreadySeenAndMyFavorite).Comments.Add(new LocalComment { Id = Guid.NewGuid(), Comment = "c" });
            Liked(movies[1], ElementFilmType.MustToSeeInTheater).Likes.Add(new Like());
            Liked(movies[2], ElementFilmType.MustToSee).LocalCritics.Elements.Add(new FilmItemLiked());
            // The user is saved before the provider reads it.
            context.UserConversationFactory.UpdateUser(user);
            var provider = UnityContainerCommon.GetContainer().Resolve<IUserMoviesProvider>();
            // Item3 of each tuple is the stored Cinema. Its first letter names the movie as A, B
            // or C.
            string Names(IEnumerable<Tuple<string, MovieLiked, Cinema>> list) => string.Join(",", list.Select(a => a.Item3.Name.Substring(0, 1)));

            Assert.Equal("A", Names(provider.GetFavoritesMovies(user.Id, 0, 10)));
            // Both MustToSeeInTheater (B) and MustToSee (C) count as movies to watch. With a page
            // size of 1, only B is left.
            Assert.Equal("B,C", Names(provider.GetMoviesToWatch(user.Id, 0, 10)));
            Assert.Equal("B", Names(provider.GetMoviesToWatch(user.Id, 0, 1)));
            // Noted movies are those with local critics. Liked movies are those with likes.
            Assert.Equal("C", Names(provider.GetNotedMovies(user.Id, 0, 10)));
            Assert.Equal("B", Names(provider.GetLikedMovies(user.Id, 0, 10)));
            var commented = provider.GetCommentedMovies(user.Id, 0, 10).Single();
            // Item1 is the movie's link and Item2 is the user's liked entry holding the comment.
            Assert.Equal(movies[0].Link, commented.Item1);
            Assert.Equal("c", commented.Item2.Comments.Single().Comment);
        }
    }

    public class SeriesTests
    {
        /// <summary>
        /// New 24-hex ObjectId as a string.
        /// </summary>
        private static string NewId() => ObjectId.GenerateNewId().ToString();

        // a series of two seasons of two episodes each, made with the container's factories
        internal static Series NewSeries(string tag, int year)
        {
            // Seasons and episodes come from the container's factories, so they get their
            // generated Ids. Positions are 1-based. Episode links join the season number and
            // episode number before the tag, so season 2, episode 2 of tag "a…" gets
            // "/episode/22a…".
            var container = UnityContainerCommon.GetContainer();
            var series = new Series { Id = NewId(), Name = "Series " + tag, Link = "/series/" + tag, ProductionYear = year };
            for (var s = 1; s <= 2; s++)
            {
                var season = container.Resolve<ISeasonFactory>().Create("/season/" + s + tag);
                season.Position = s;
                for (var e = 1; e <= 2; e++)
                {
                    var episode = container.Resolve<IEpisodeFactory>().CreatEpisode("/episode/" + s + e + tag);
                    episode.Position = e;
                    season.Episodes.Add(episode);
                }
                series.Seasons.Add(season);
            }
            return series;
        }

        [Fact]
        public void SeriesBuilderAndProviderGiveTheSeriesOfTheCatalog()
        {
            var tag = Guid.NewGuid().ToString("N");
            // The years run from 1100 to 1799, so yearly queries meet no real series.
            var year = new Random().Next(1100, 1800);
            var personId = NewId();
            var first = NewSeries("a" + tag, year);
            first.Tags.Add("Sitcom" + tag);
            // The person is a director of the first series' second season and an actor of the
            // second series' first season. Person lookups must therefore search inside seasons.
            first.Seasons[1].Directors.Add(new Director { Id = personId });
            // The two "Emmy " awards must come back as a single trimmed "Emmy".
            first.Awards.Add(new AwardForFilm { Name = "Emmy " });
            first.Awards.Add(new AwardForFilm { Name = "Emmy " });
            var second = NewSeries("b" + tag, year - 1);
            second.Categories.Add(new CategoryBase { Name = "Crime" + tag });
            second.Seasons[0].Actors.Add(new Actor { Id = personId });
            var third = NewSeries("c" + tag, year - 3);
            // The three series are stored with production years of year, year - 1 and year - 3.
            new[] { first, second, third }.ToList().ForEach(MongoContext.Instance.SeriesFactory.Add);
            var container = UnityContainerCommon.GetContainer();
            var provider = container.Resolve<ISeriesProvider>();

            var built = container.Resolve<ISeriesBuilder>().Build(first.Id);
            Assert.Equal("Emmy", built.Awards.Single().Name);
            Assert.EndsWith("/Awards/emmy.png", ((AwardForFilmWithImage)built.Awards[0]).Image);
            Assert.Equal("/episode/22a" + tag, built.Seasons[1].Episodes[1].Link);
            Assert.Throws<ArgumentNullException>(() => container.Resolve<ISeriesBuilder>().Build(""));
            Assert.Throws<SeriesNotExistException>(() => container.Resolve<ISeriesBuilder>().Build(NewId()));

            Assert.Equal(first.Id, provider.GetSeriesByUrl(first.Link).Id);
            Assert.Equal(second.Id, provider.GetSeriesIdByLink(second.Link));
            Assert.Equal(second.Link, provider.GetSeriesLinkIdsByLinks(new[] { second.Link }).Single(a => a.Item2 == second.Id).Item1);
            // Ordering by a == third.Id sorts false before true. This puts first before third
            // whatever order the provider returns.
            Assert.Equal(new[] { first.Id, third.Id }, provider.GetSeriesListByIds(new[] { first.Id, third.Id }).Select(a => a.Id).OrderBy(a => a == third.Id));
            Assert.Equal(new[] { first.Id, second.Id }, provider.GetSeriesWithPersons(new List<string> { personId }).Select(a => a.Id).OrderBy(a => a == second.Id));
            Assert.Equal(first.Id, provider.GetSeriesByTag("sitcom" + tag, 0, 10).Single().Id);
            Assert.Equal(second.Id, provider.GetSeriesByTag("CRIME" + tag, 0, 10).Single().Id);
            // a series runs from its production year over one year a season
            Assert.Equal(new[] { first.Id, second.Id }, provider.GetSeriesByYear(year, 0, 100).Select(a => a.Id).Where(a => a == first.Id || a == second.Id || a == third.Id).OrderBy(a => a == second.Id));
            // For year - 2, only third's span contains that year.
            Assert.Equal(third.Id, provider.GetSeriesByYear(year - 2, 0, 100).Single(a => a.Name.EndsWith(tag)).Id);
        }

        [Fact]
        public void SeriesListProviderGivesTheClassifiedSeriesOfEachType()
        {
            var tag = Guid.NewGuid().ToString("N");
            // Three series of the same year, named "Series 0…", "Series 1…" and "Series 2…".
            var series = Enumerable.Range(0, 3).Select(a => NewSeries(a + tag, 2000)).ToList();
            // Only series[1] gets a photo. The others check the empty-poster default.
            series[1].Photo = "photo.png";
            series.ForEach(MongoContext.Instance.SeriesFactory.Add);
            var container = UnityContainerCommon.GetContainer();
            var updater = container.Resolve<ISeriesClassificationUpdater>();
            var classifications = container.Resolve<ISeriesClassificationProvider>();
            // The override fills the constructor parameter named "logger".
            var listProvider = container.Resolve<ISeriesListProvider>(new ParameterOverride("logger", LogManager.GetCurrentClassLogger()));
            var types = new[] { SeriesClassificationType.TopAllTime, SeriesClassificationType.TopNow, SeriesClassificationType.TopNewMostExpected, SeriesClassificationType.TopRenewedMostExpected };

            foreach (var type in types)
            {
                // Even type indexes use order 2, 0, 1 and odd ones use 1, 2, 0. Two different
                // orders prove that each type keeps its own list.
                var order = types.ToList().IndexOf(type) % 2 == 0 ? new[] { 2, 0, 1 } : new[] { 1, 2, 0 };
                // A one-id classification is stored first and then replaced. The exact list
                // expected below shows that the second Update overwrites the classification of
                // that type.
                updater.Update(new SeriesClassification { Type = type, Series = new List<string> { NewId() } });
                updater.Update(new SeriesClassification { Type = type, Series = order.Select(a => series[a].Id).ToList() });
                var classification = classifications.GetClassificationByType(type);
                // Looking up by type and then by the returned Id must give the same series list.
                Assert.Equal(classification.Series, classifications.GetClassificationById(classification.Id).Series);

                var list = listProvider.GetListSeries(type, 0, 3);
                // The list follows the classification's order, not storage order.
                Assert.Equal(order.Select(a => series[a].Id), list.Select(a => a.Id));
                Assert.Equal("photo.png", list.Single(a => a.Id == series[1].Id).Photo);
                // A series with no photo gets a path ending in the empty-poster image.
                Assert.EndsWith("movie.poster.empty.png", list.First(a => a.Id == series[0].Id).Photo);
                // Skip 1, take 1 returns only the middle id of the order.
                Assert.Equal(order.Skip(1).Take(1).Select(a => series[a].Id), listProvider.GetListSeries(type, 1, 1).Select(a => a.Id));
            }
            // None has no classification, so the list is empty.
            Assert.Empty(listProvider.GetListSeries(SeriesClassificationType.None, 0, 3));
        }

        [Fact]
        public void SeriesUpdatersSaveAndTheBatchOneMergesSeasonsAndEpisodes()
        {
            var container = UnityContainerCommon.GetContainer();
            var normal = container.Resolve<ISeriesUpdater>(EntityUpdaterType.Normal.ToString());
            var batch = container.Resolve<ISeriesUpdater>(EntityUpdaterType.Batch.ToString());
            var tag = Guid.NewGuid().ToString("N");
            var series = NewSeries(tag, 2001);
            // The Id is cleared so the normal updater inserts the series. It is then read back by
            // link to get the stored Ids.
            series.Id = null;
            normal.Update(series);
            var stored = container.Resolve<ISeriesProvider>().GetSeriesByUrl(series.Link);
            stored.Comments.Add(new LocalComment { Id = Guid.NewGuid(), Comment = "kept" });
            // A comment on the first season's second episode. The merge below must keep it.
            stored.Seasons[0].Episodes[1].Comments.Add(new LocalComment { Id = Guid.NewGuid(), Comment = "episode" });
            normal.Update(stored);

            // the scraped series knows the first season by position, a new third season, and only the second episode of the first season
            var scraped = new Series { Id = stored.Id, Name = "Renamed " + tag, Link = series.Link };
            // This season and its episode have no Ids, so the batch merge can only match them by
            // position: season 1, episode 2.
            scraped.Seasons.Add(new Season { Position = 1, Name = "First", Episodes = new List<Episode> { new Episode { Position = 2, Name = "Second episode" } } });
            // Position 3 does not exist in the store, so the merge appends this season.
            scraped.Seasons.Add(new Season { Id = NewId(), Position = 3, Name = "Third" });
            batch.Update(scraped);

            var merged = container.Resolve<ISeriesProvider>().GetSeriesId(stored.Id);
            Assert.Equal("Renamed " + tag, merged.Name);
            Assert.Equal("kept", merged.Comments.Single().Comment);
            // Season 2, which the scraped series left out, is kept. The new season 3 follows it.
            Assert.Equal(new[] { 1, 2, 3 }, merged.Seasons.Select(a => a.Position));
            Assert.Equal(new[] { stored.Seasons[0].Id, stored.Seasons[1].Id }, merged.Seasons.Take(2).Select(a => a.Id));
            Assert.Equal("First", merged.Seasons[0].Name);
            var episode = merged.Seasons[0].Episodes.Single(a => a.Position == 2);
            // The matched episode keeps its stored Id and comment but takes the scraped name.
            Assert.Equal(stored.Seasons[0].Episodes[1].Id, episode.Id);
            Assert.Equal("Second episode", episode.Name);
            Assert.Equal("episode", episode.Comments.Single().Comment);
            // Episode 1, which the scraped season did not mention, is still there.
            Assert.Equal(2, merged.Seasons[0].Episodes.Count);

            Assert.Throws<SeriesNotExistException>(() => batch.Update(new Series { Id = NewId() }));
            Assert.Throws<ArgumentNullException>(() => normal.Update(null));
        }

        [Fact]
        public void FactoriesMakeTheEntitiesAndTheirImages()
        {
            var container = UnityContainerCommon.GetContainer();
            var season = container.Resolve<ISeasonFactory>().Create("/season");
            // The factories give every new entity an ObjectId.
            Assert.True(ObjectId.TryParse(season.Id, out _));
            Assert.Equal("/season", season.Link);
            Assert.True(ObjectId.TryParse(container.Resolve<IEpisodeFactory>().CreatEpisode().Id, out _));
            Assert.True(ObjectId.TryParse(container.Resolve<IPhotoFactory>().CreatePhoto().Id, out _));

            season.Photo = "season.png";
            var filmBase = container.Resolve<IFilmBaseFactory>().Create(season);
            Assert.Equal(new[] { season.Id, "/season", "season.png" }, new[] { filmBase.Id, filmBase.Link, ((FilmBase)filmBase).Photo });
            Assert.Equal("movie.png", ((FilmBase)container.Resolve<IFilmBaseFactory>().Create(new Cinema { Photo = "movie.png" })).Photo);

            // The VOD image is the name in lower case under /Vods. An unknown name falls back to
            // the default award image under /Awards.
            Assert.EndsWith("/Vods/netflix.png", container.Resolve<IVodWithImageFactory>().Create(new Vod { Name = "Netflix" }).Image);
            Assert.EndsWith("/Awards/default.award.png", container.Resolve<IVodWithImageFactory>().Create(new Vod { Name = "Unknown" }).Image);
            // Image names come from the enum member: Scenario becomes scenario.png and
            // ActionEffect becomes action.effect.png, split at the capital letter and lowercased.
            Assert.EndsWith("scenario.png", container.Resolve<IItemLikedWithImageFactory>().Create(new FilmItemLiked { Type = EvaluateElementType.Scenario }).Image);
            var evaluated = container.Resolve<IEvaluatedFilmWithImageFactory>().Create(new EvaluatedItemFilm { Type = EvaluateElementType.ActionEffect });
            Assert.EndsWith("action.effect.png", evaluated.Image);
            Assert.Equal(EvaluateElementType.ActionEffect, evaluated.Type);
        }
    }
}
