/*
 * Tests the search engine, the searched-entity cache and the searchers. AddCatalog fills the
 * stores and, through the batch updaters and the user updater, the cache with a catalog whose
 * names all contain a unique tag. The tests then query by text, by type, for images and for
 * grouped results, checking order, paging and empty results. Other tests check that updating an
 * entity again replaces its cache entry, and that the movie and person searchers classify matches
 * by level and find persons named in free text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Containers;
using Common.Core.Search.Cache.Models;
using Common.Core.Searches;
using Common.Datas;
using Common.Providers.Persons;
using Common.Providers.Searches;
using Common.SharedObject;
using Common.SharedObject.Cinemas;
using Common.SharedObject.Conversations;
using Common.SharedObject.ESeries;
using Common.SharedObject.Persons;
using Common.Updaters.Movies;
using Common.Updaters.Persons;
using Common.Updaters.Users;
using Common.Updaters._Series;
using Unity;
using Xunit;

namespace Common.Tests.Searches
{
    public class SearchEngineTests
    {
        /// <summary>
        /// Wraps an image name as a photo with no persons.
        /// </summary>
        private static PhotoWithPersons Image(string name) => new PhotoWithPersons { Image = name };

        // a catalog named after the tag, put in the searched-entities cache by the batch updaters and the user updater
        // pertinences: person 180, series 115, movie "m1" 110, movie "m2" 5, user 0
        private static (Cinema m1, Cinema m2, Series s, Person p, UserConversations u) AddCatalog(string tag)
        {
            // Every name contains "Zorvex " followed by the tag, so any query on the tag matches
            // the whole catalog and nothing from other runs.
            var container = UnityContainerCommon.GetContainer();
            var batch = EntityUpdaterType.Batch.ToString();
            var m1 = new Cinema { Name = "Zorvex " + tag, Link = "/movie/1" + tag, Photo = "m1.jpg" };
            m1.Photos.Add(Image("m1-" + tag));
            var m2 = new Cinema { Name = "Zorvex " + tag + " Returns", Link = "/movie/2" + tag };
            m2.Videos.Add(new Video { Link = "v" });
            var s = new Series { Name = "Zorvex " + tag + " Chronicles", Link = "/series/" + tag, Photo = "s.jpg" };
            s.Photos.Add(Image("s1-" + tag));
            s.Photos.Add(Image("s2-" + tag));
            var p = new Person { FullName = "Zorvex " + tag, Link = "/person/" + tag, Photo = "p.jpg" };
            p.PromotionalPhotos.Add(new Photo { Image = "p-" + tag });
            var u = new UserConversations("Zorvex", tag, tag + "@mail.test", null, null);

            // m1 is stored before, m2, s and p are new: the batch updaters add them, each with its own entry
            MongoContext.Instance.CinemaFactory.Add(m1);
            // The user is stored first, then sent through the user updater so that it also gets a
            // cache entry.
            MongoContext.Instance.UserConversationFactory.Add(u);
            container.Resolve<IMovieUpdater>(batch).Update(m1);
            container.Resolve<IMovieUpdater>(batch).Update(m2);
            container.Resolve<ISeriesUpdater>(batch).Update(s);
            container.Resolve<IPersonUpdater>(batch).Update(p);
            container.Resolve<IUserUpdater>().UpdateUser(u);
            return (m1, m2, s, p, u);
        }

        [Fact]
        public void SearchEngineFindsTheCatalogByNameTypeImagesAndGroups()
        {
            var tag = Guid.NewGuid().ToString("N");
            var (m1, m2, s, p, u) = AddCatalog(tag);
            var engine = UnityContainerCommon.GetContainer().Resolve<ISearchEngine>();
            // Ids are joined in result order, so every comparison below checks order, not only
            // membership.
            string Ids(IEnumerable<Data> list) => string.Join(",", list.Select(a => a.Id));

            // An upper-cased 20-character slice of the tag, starting at offset 3, still finds all
            // five entities, so matching ignores case and accepts part of a name. The results
            // follow the pertinence order given at AddCatalog.
            Assert.Equal(Ids(new Data[] { p, s, m1, m2, u }), Ids(engine.Search(tag.ToUpper().Substring(3, 20), 0, 10)));
            // The arguments are query, skip and count: (0, 2) returns the first two, and (2, 3)
            // returns the other three.
            Assert.Equal(Ids(new Data[] { p, s }), Ids(engine.Search(tag, 0, 2)));
            Assert.Equal(Ids(new Data[] { m1, m2, u }), Ids(engine.Search(tag, 2, 3)));
            // Only the series name contains this full lower-cased phrase, so it alone matches.
            Assert.Equal(Ids(new Data[] { s }), Ids(engine.Search("zorvex " + tag + " chronicles", 0, 10)));

            Assert.Equal(Ids(new Data[] { m1, m2 }), Ids(engine.SearchDataByType(tag, SearchedEntityType.Movie, 0, 10).OrderBy(a => a.Id == m2.Id)));
            Assert.Equal(Ids(new Data[] { m2 }), Ids(engine.SearchDataByType(tag, SearchedEntityType.Movie, 1, 5)));
            Assert.Equal(Ids(new Data[] { s }), Ids(engine.SearchDataByType(tag, SearchedEntityType.Series, 0, 10)));
            Assert.Equal(Ids(new Data[] { p }), Ids(engine.SearchDataByType(tag, SearchedEntityType.Person, 0, 10)));
            Assert.Equal(Ids(new Data[] { u }), Ids(engine.SearchDataByType(tag, SearchedEntityType.User, 0, 10)));

            // Only the entries of the Photos and PromotionalPhotos collections come back; the
            // Photo fields and m2's video do not. The results are sorted because their order is
            // not asserted.
            Assert.Equal(new[] { "m1-", "p-", "s1-", "s2-" }.Select(a => a + tag), engine.SearchImages(tag, 0, 10).Select(a => a.Image).OrderBy(a => a));
            Assert.Equal(2, engine.SearchImages(tag, 1, 2).Count);

            var groups = engine.SearchGroupEntities(tag);
            // Groups come back as 2 movies, 1 series, 1 person and 1 user.
            Assert.Equal(new[] { 2, 1, 1, 1 }, new[] { groups.Movies.Count, groups.Series.Count, groups.Persons.Count, groups.Users.Count });
            Assert.Equal(u.Id, groups.Users.Single().Id);

            var none = "nothing" + Guid.NewGuid().ToString("N");
            Assert.Empty(engine.Search(none, 0, 10));
            Assert.Empty(engine.SearchImages(none, 0, 10));
            Assert.Empty(engine.SearchDataByType(none, SearchedEntityType.Movie, 0, 10));
            // A query that matches nothing returns empty lists from every method, and the grouped
            // result is not null.
            Assert.Equal(0, new[] { engine.SearchGroupEntities(none) }.Sum(a => a.Movies.Count + a.Series.Count + a.Persons.Count + a.Users.Count));
        }

        [Fact]
        public void UpdatingAnEntityAgainRefreshesItsOneCacheEntry()
        {
            var tag = Guid.NewGuid().ToString("N");
            var (m1, m2, _, _, _) = AddCatalog(tag);
            m2.Photo = "m2.jpg";
            m2.Photos.Add(Image("m2a"));
            m2.Photos.Add(Image("m2b"));
            // m2 is sent through the batch updater a second time with a main photo and two more
            // images.
            UnityContainerCommon.GetContainer().Resolve<IMovieUpdater>(EntityUpdaterType.Batch.ToString()).Update(m2);

            var cached = UnityContainerCommon.GetContainer().Resolve<ISearchedEntityProvider>().Search(tag, SearchedEntityType.Movie, 0, 10);
            // Only two movie entries exist, so m2's entry was replaced, not duplicated, and it now
            // comes before m1.
            Assert.Equal(new[] { m2.Id, m1.Id }, cached.Select(a => a.EntityId));
            Assert.Equal(new[] { "m2.jpg", "m1.jpg" }, cached.Select(a => a.Photo));
        }

        [Fact]
        public void SearchersClassifyMoviesAndPersonsByLevelAndPersonsAreFoundInText()
        {
            var tag = Guid.NewGuid().ToString("N");
            var (m1, m2, _, p, _) = AddCatalog(tag);
            // m3 has no space between "Zorvex" and the tag. m3 and p2 are added through the
            // factories only, not through the updaters, and the searchers still return them.
            var m3 = new Cinema { Name = "Zorvex" + tag + "s", Link = "/movie/3" + tag, Photo = "m3.jpg" };
            var p2 = new Person { FullName = "Zorvex " + tag + " Junior", Link = "/person/2" + tag };
            MongoContext.Instance.CinemaFactory.Add(m3);
            MongoContext.Instance.PersonFactory.Add(p2);
            var container = UnityContainerCommon.GetContainer();
            // Each searcher factory is registered under its SearcherType name and is given the
            // upper-cased tag.
            string Search(SearcherType type) => string.Join(",", container.Resolve<ISearcherFactory>(type.ToString()).CreateSearcher(tag.ToUpper()).Search().GetResults().Select(a => a.Id));

            // The global searcher returns movies and persons together: m1 and p, whose names are
            // exactly "Zorvex " plus the tag, come before m3, m2 and p2.
            Assert.Equal(string.Join(",", m1.Id, p.Id, m3.Id, m2.Id, p2.Id), Search(SearcherType.Global));
            Assert.Equal(string.Join(",", m1.Id, m3.Id, m2.Id), Search(SearcherType.Movie));
            Assert.Equal(string.Join(",", p.Id, p2.Id), Search(SearcherType.Person));

            // Names are found in a French sentence regardless of case. Other persons in the store
            // may also match, so only these two ids are compared.
            var found = container.Resolve<IPersonInTextFinder>().FindPersonsInText("Hier, zorvex " + tag + " junior et Zorvex " + tag + " sont venus.");
            Assert.Equal(new[] { p.Id, p2.Id }.OrderBy(a => a), found.Where(a => a == p.Id || a == p2.Id).OrderBy(a => a));
        }
    }
}
