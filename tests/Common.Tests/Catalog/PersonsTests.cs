/*
 * Integration tests for persons. They cover filmography building, the complete-person view and its
 * summaries, person lookups and updates, checking and spreading person photos across movies,
 * series and user lists, copying scraped data into stored entities, completing lists, cleaning
 * liked roles, and storing active entities. Each test works on freshly tagged data in the shared
 * MongoContext and resolves its services from the Unity container. Series fixtures reuse
 * SeriesTests.NewSeries, so they have two seasons of two episodes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Containers;
using Common.Core.ActiveEntities.Models;
using Common.Core.Critics;
using Common.Core.Persons.Builders;
using Common.Core.Persons.Models;
using Common.Core.PhotoPropagers;
using Common.Core.Users.Suggestions.Movies.Builders;
using Common.Datas;
using Common.Exceptions;
using Common.Providers.ActiveEntities;
using Common.Providers.Movies;
using Common.Providers.Persons;
using Common.Providers._Series;
using Common.SharedObject;
using Common.SharedObject.Award;
using Common.SharedObject.Cinemas;
using Common.SharedObject.Conversations;
using Common.SharedObject.ESeries;
using Common.SharedObject.Filmographies;
using Common.SharedObject.PersonBases;
using Common.SharedObject.Persons;
using Common.Updaters.ActiveEntities;
using Common.Updaters.Persons;
using Common.Updaters._Series;
using MongoDB.Bson;
using NLog;
using Unity;
using Unity.Resolution;
using Xunit;

namespace Common.Tests.Catalog
{
    public class PersonsTests
    {
        private static string NewId() => ObjectId.GenerateNewId().ToString();

        /// <summary>
        /// Stores a person whose name and link end with the tag, so lookups cannot reach other
        /// tests' persons.
        /// </summary>
        private static Person AddPerson(string tag, string name)
        {
            var person = new Person { Id = NewId(), FullName = name + tag, Link = "/person/" + name + tag };
            MongoContext.Instance.PersonFactory.Add(person);
            return person;
        }

        [Fact]
        public void CompletePersonBuilderGivesTheFilmographyWithItsFilmsAndTheSummaries()
        {
            var tag = Guid.NewGuid().ToString("N");
            var container = UnityContainerCommon.GetContainer();
            var person = new Person { Id = NewId(), FullName = "Actor " + tag, Link = "/person/" + tag, Crafts = new List<string> { "Acteur", "Réalisateur" } };
            var movie = new Cinema { Id = NewId(), Name = "Movie " + tag, Link = "/movie/" + tag, Synopsis = "story" };
            movie.Actors.Add(new Actor { Id = NewId() });
            movie.Actors.Add(new Actor { Id = person.Id, RoleEntity = new RoleEntity { Name = "Hero" } });
            movie.Videos.Add(new Video { Link = "http://video" });
            MongoContext.Instance.CinemaFactory.Add(movie);
            var series = SeriesTests.NewSeries(tag, 2010);
            series.Actors.Add(new Actor { Id = person.Id });
            MongoContext.Instance.SeriesFactory.Add(series);
            // Oscar has two won items and César has one nomination. These feed both the award
            // images and the award summary.
            person.Awards.Add(new AwardForPerson { Name = "Oscar", Items = new List<AwardItem> { new AwardItem { Status = AwardType.won, Value = "1" }, new AwardItem { Status = AwardType.won, Value = "2" } } });
            person.Awards.Add(new AwardForPerson { Name = "César", Items = new List<AwardItem> { new AwardItem { Status = AwardType.appointed } } });
            MongoContext.Instance.PersonFactory.Add(person);

            var adder = container.Resolve<IFilmographyAdder>();
            adder.AddSkillFromMovie(person, movie, FilmographyType.Actor, "Hero");
            // The repeated call adds nothing: the actor group below lists the movie once.
            adder.AddSkillFromMovie(person, movie, FilmographyType.Actor, "Hero");
            // This movie is never stored. The filmography still records it, but the complete view
            // below keeps only 2 roles and drops it.
            var gone = new Cinema { Id = NewId(), Link = "/gone/" + tag };
            adder.AddSkillFromMovie(person, gone, FilmographyType.Actor, "Gone");
            adder.AddSkillFromSeries(person, series, FilmographyType.Actor, "Lead");
            adder.AddSkilllFromSeason(person, series, series.Seasons[0], FilmographyType.Director, null);
            adder.AddSkillFromEpisode(person, series, series.Seasons[1], series.Seasons[1].Episodes[0], FilmographyType.ScriptWriter, null);
            adder.AddSkillFromMovie(person, movie, FilmographyType.Director, null);

            var stored = container.Resolve<IPersonsProvider>().GetPersonById(person.Id);
            // Groups appear in the order first used: Actor, then Director (season then movie),
            // then ScriptWriter.
            Assert.Equal(new[] { FilmographyType.Actor, FilmographyType.Director, FilmographyType.ScriptWriter }, stored.Filmography.Select(a => a.Type));
            var acted = stored.Filmography[0].Children;
            Assert.Equal(new[] { movie.Id, gone.Id, null }, acted.Select(a => a.Film?.Id));
            Assert.Equal(new[] { "Hero", "Gone", "Lead" }, acted.Select(a => a.Value));
            // A role name such as "Hero" is labeled as a character.
            Assert.Equal(FilmographyChildLabelType.Character, acted[0].LabelType);
            Assert.Equal(series.Seasons[0].Id, stored.Filmography[1].Children[0].Series.SeasonId);
            Assert.Equal(movie.Id, stored.Filmography[1].Children[1].Film.Id);
            Assert.Equal(series.Seasons[1].Episodes[0].Link, stored.Filmography[2].Children.Single().Series.EpisodLink);

            var complete = container.Resolve<ICompletePersonBuilder>(new ParameterOverride("logger", LogManager.GetCurrentClassLogger())).GetCompletePerson(person.Id);
            // The award image path follows the same lower-case naming as film awards.
            Assert.Equal(new[] { "Oscar", "César" }, complete.Awards.Select(a => a.Name));
            Assert.EndsWith("/Awards/oscar.png", ((AwardForPersonWithImage)complete.Awards[0]).Image);
            // The actor group of the complete view holds full children, each with the loaded film
            // or series.
            var roles = complete.Filmography[0].Children.Cast<FilmographyFullItemChildResponse>().ToList();
            Assert.Equal(2, roles.Count);
            // roles[0] carries the stored movie's synopsis and videos along with the role name.
            Assert.Equal(new[] { "story", "Hero", "http://video" }, new[] { roles[0].FullFilm.Synopsis, roles[0].RoleEntity.Name, roles[0].FullFilm.Videos.Single().Link });
            Assert.Equal(1, roles[0].RolePosition);
            Assert.Equal(series.Id, roles[1].FullSeries.Id);
            Assert.Equal(0, roles[1].RolePosition);

            // Built from the stored person's filmography and awards. The labels are lowercase
            // French.
            var summaries = container.Resolve<IPersonSummariesBuilder>().Build(stored);
            var awards = summaries.Single(a => a.Type == PersonSummaryType.Award).Values;
            Assert.Equal(new[] { "nomination:1", "remportée:1", "oscar:2" }, awards.Select(a => a.Label + ":" + a.Count));
            // Movie actor credits count 2 (movie and gone), and the movie director credit counts
            // 1. The series credits are counted separately.
            Assert.Equal(new[] { "acteur:2", "réalisateur:1" }, summaries.Single(a => a.Type == PersonSummaryType.Movie).Values.Select(a => a.Label + ":" + a.Count));
            var seriesSummary = summaries.Single(a => a.Type == PersonSummaryType.Series);
            // The series summary counts the series actor credit and the season director credit.
            // The episode's script-writer credit shows in neither list. Its own label is prepended
            // so one assert checks everything.
            Assert.Equal(new[] { "Séries", "acteur:1", "réalisateur:1" }, seriesSummary.Values.Select(a => a.Label + ":" + a.Count).Prepend(seriesSummary.Label));

            // New credits are appended to their existing groups: the second season becomes
            // Director child 2, after season 1 and the movie.
            adder.AddSkilllFromSeason(person, series, series.Seasons[1], FilmographyType.Director, null);
            adder.AddSkillFromEpisode(person, series, series.Seasons[1], series.Seasons[1].Episodes[1], FilmographyType.ScriptWriter, "Writer");
            stored = container.Resolve<IPersonsProvider>().GetPersonById(person.Id);
            Assert.Equal(series.Seasons[1].Id, stored.Filmography[1].Children[2].Series.SeasonId);
            // The second episode becomes ScriptWriter child 1 and carries its value "Writer".
            Assert.Equal((series.Seasons[1].Episodes[1].Id, "Writer"), (stored.Filmography[2].Children[1].Series.EpisodeId, stored.Filmography[2].Children[1].Value));

            var builder = container.Resolve<ICompletePersonBuilder>(new ParameterOverride("logger", LogManager.GetCurrentClassLogger()));
            Assert.Throws<ArgumentNullException>(() => builder.GetCompletePerson(null));
            // An unknown id raises the domain exception, while a null id fails the argument check
            // on the line before.
            Assert.Throws<PersonNotExistException>(() => builder.GetCompletePerson(NewId()));
        }

        [Fact]
        public void PersonsProviderAndUpdatersFindAndMergeThePersons()
        {
            var tag = Guid.NewGuid().ToString("N");
            var container = UnityContainerCommon.GetContainer();
            var provider = container.Resolve<IPersonsProvider>();
            var first = AddPerson(tag, "Ann");
            var second = AddPerson(tag, "Bob");

            // Ordering by a == second.Id places false first, so the result order does not matter.
            Assert.Equal(new[] { first.Id, second.Id }, provider.GetPersons(new[] { first.Link, second.Link }).Select(a => a.Id).OrderBy(a => a == second.Id));
            Assert.Equal(second.Id, provider.GetPersonByLink(second.Link).Id);
            Assert.Null(provider.GetPersonByLink(null));
            Assert.Equal(first.Link, provider.GetPersonById(first.Id).Link);
            Assert.Equal(second.Id, provider.GetPersonsByIds(new[] { second.Id }).Single().Id);
            // Finds a person whose full name appears inside free text.
            Assert.Equal(first.Id, provider.GetPersonInText("a film with Ann" + tag + " in it").Single().Id);
            Assert.Contains(provider.GetAllPersons(), a => a.Id == second.Id);
            Assert.Throws<ArgumentNullException>(() => provider.GetPersons(null));

            var normal = container.Resolve<IPersonUpdater>(EntityUpdaterType.Normal.ToString());
            var batch = container.Resolve<IPersonUpdater>(EntityUpdaterType.Batch.ToString());
            // This person has no Id but shares first's link. The normal updater writes over the
            // stored person with that link, as the read by first.Id then shows.
            normal.Update(new Person { FullName = "Ann again", Link = first.Link });
            Assert.Equal("Ann again", provider.GetPersonById(first.Id).FullName);
            var stored = provider.GetPersonById(first.Id);
            stored.Comments.Add(new LocalComment { Id = Guid.NewGuid(), Comment = "kept" });
            normal.Update(stored);
            // The batch merge takes the scraped name and biography but keeps the stored comment.
            batch.Update(new Person { Id = first.Id, FullName = "Ann merged", Link = first.Link, Biography = "bio" });
            var merged = provider.GetPersonById(first.Id);
            Assert.Equal(new[] { "Ann merged", "bio", "kept" }, new[] { merged.FullName, merged.Biography, merged.Comments.Single().Comment });
            Assert.Throws<PersonNotExistException>(() => batch.Update(new Person { Id = NewId() }));
            Assert.Throws<ArgumentNullException>(() => normal.Update(null));
        }

        [Fact]
        public void PhotosOfThePersonsAreFixedCheckedAndPropaged()
        {
            var tag = Guid.NewGuid().ToString("N");
            var container = UnityContainerCommon.GetContainer();
            // A 75 by 100 photo counts as correct. The square 100 by 100 photo of wide does not,
            // as the asserts show.
            var person = new Person { Id = NewId(), FullName = "P" + tag, Link = "/person/" + tag, Photo = "good.png", ToPropagePhoto = true };
            person.MoviePhotos.Add(new Photo { Image = "good.png", Width = 75, Height = 100 });
            MongoContext.Instance.PersonFactory.Add(person);
            var wide = new Person { Id = NewId(), FullName = "W" + tag, Link = "/wide/" + tag, Photo = "wide.png" };
            wide.MoviePhotos.Add(new Photo { Image = "wide.png", Width = 100, Height = 100 });
            MongoContext.Instance.PersonFactory.Add(wide);

            var correct = container.Resolve<IPersonsWithCorrectPhotoProvider>().GetPersons();
            Assert.Contains(correct, a => a.Id == person.Id);
            Assert.DoesNotContain(correct, a => a.Id == wide.Id);

            // A base without a photo takes the stored person's photo. A base with its own photo
            // keeps it, even though the stored wide has wide.png. A base with an unknown id stays
            // null.
            var bases = new List<PersonBase> { new PersonBase { Id = person.Id }, new PersonBase { Id = wide.Id, Photo = "own.png" }, new PersonBase { Id = NewId() } };
            container.Resolve<IPersonsPhotoFixer>().Fix(bases);
            Assert.Equal(new[] { "good.png", "own.png", null }, bases.Select(a => a.Photo));
            Assert.Throws<ArgumentNullException>(() => container.Resolve<IPersonsPhotoFixer>().Fix(null));

            var movie = new Cinema { Id = NewId(), Name = "M" + tag, Link = "/movie/" + tag };
            movie.Actors.Add(new Actor { Id = person.Id, Link = person.Link });
            var director = new Person { Id = NewId(), Link = "/other/" + tag, Photo = "director.png" };
            // The director entry holds "other.png", unlike the person's "director.png". The first
            // propagation must leave this entry alone.
            movie.Directors.Add(new Director { Id = director.Id, Link = director.Link, Photo = "other.png" });
            MongoContext.Instance.CinemaFactory.Add(movie);
            var series = SeriesTests.NewSeries(tag, 2000);
            series.Seasons[1].Actors.Add(new Actor { Id = person.Id, Link = person.Link });
            series.Seasons[0].Directors.Add(new Director { Id = director.Id, Link = director.Link });
            MongoContext.Instance.SeriesFactory.Add(series);
            var userId = MongoContext.Instance.UserConversationFactory.CreateAccount("U" + tag, "L", tag + "@mail.test", new byte[] { 1 }, new byte[] { 2 });
            var user = MongoContext.Instance.UserConversationFactory.GetUserByUserId(userId);
            var liked = new MovieLiked { Movie = new FilmBase { Id = movie.Id, Link = movie.Link } };
            liked.Roles.Add(new RoleLiked { Person = new ActorBase { Id = person.Id, Link = person.Link } });
            user.Movies.Elements.Add(liked);
            MongoContext.Instance.UserConversationFactory.UpdateUser(user);

            var films = new List<Film> { movie, series };
            // The person's photo is spread to the given films and users. Actor entries in the
            // movie, in season 2 and in the user's liked roles take good.png, and the
            // ToPropagePhoto flag is cleared.
            container.Resolve<IPersonProfilPhotoPropagerFactory>().GetPersonProfilPhotoPropager(new List<string> { userId }, films).Propage(person);

            var movieRead = container.Resolve<IMoviesProvider>().GetMovieById(movie.Id);
            Assert.Equal(new[] { "good.png", "other.png" }, new[] { movieRead.Actors[0].Photo, movieRead.Directors[0].Photo });
            Assert.Equal("good.png", container.Resolve<ISeriesProvider>().GetSeriesId(series.Id).Seasons[1].Actors[0].Photo);
            Assert.Equal("good.png", MongoContext.Instance.UserConversationFactory.GetUserByUserId(userId).Movies.Elements.Single().Roles.Single().Person.Photo);
            Assert.False(container.Resolve<IPersonsProvider>().GetPersonById(person.Id).ToPropagePhoto);

            // This propagator finds the director in the stored movie and the stored season without
            // being given lists, and writes director.png there.
            container.Resolve<IPersonPhotosPropager>().Propage(director);
            // GetAllParticipants lists actors before directors, giving the photo order good.png
            // then director.png.
            Assert.Equal(new[] { "good.png", "director.png" }, container.Resolve<IMoviesProvider>().GetMovieById(movie.Id).GetAllParticipants().Select(a => a.Photo));
            Assert.Equal("director.png", container.Resolve<ISeriesProvider>().GetSeriesId(series.Id).Seasons[0].Directors[0].Photo);
        }

        [Fact]
        public void CopiersMergeTheScrapedDataIntoTheStoredOne()
        {
            var container = UnityContainerCommon.GetContainer();
            var noted = new EvaluatedElement { Items = new List<EvaluatedItem> { new EvaluatedItem() } };
            var kept = new Actor { Id = NewId(), FullName = "Stored", Role = "old", EvaluateElement = noted };
            var byLink = new Actor { Id = NewId(), Link = "/linked", FullName = "Linked" };
            var dropped = new Actor { Id = NewId(), FullName = "Dropped" };
            var notedElsewhere = new Actor { Id = NewId(), FullName = "Noted", EvaluateElement = noted };
            // Stored actors: kept matches by Id, byLink matches by Link, dropped matches nothing,
            // and notedElsewhere matches nothing but holds evaluated items.
            var database = new List<Actor> { kept, byLink, dropped, notedElsewhere };
            var memory = new List<Actor> { new Actor { Id = kept.Id, FullName = "Scraped", Role = "new" }, new Actor { Link = "/linked", FullName = "Relinked" }, new Actor { FullName = "Newcomer" } };
            container.Resolve<IActorsDataCopier>().Copy(memory, database);
            // Matched actors are updated in place, the newcomer is added, dropped is removed, and
            // notedElsewhere is kept at the end because it is evaluated.
            Assert.Equal(new[] { "Scraped", "Relinked", "Newcomer", "Noted" }, database.Select(a => a.FullName));
            Assert.Same(kept, database[0]);
            // The link match keeps the stored actor's Id.
            Assert.Equal(new[] { "new", byLink.Id }, new[] { kept.Role, database[1].Id });
            Assert.Same(noted, kept.EvaluateElement);

            var storedFilm = new Cinema { Id = NewId(), Name = "Stored", Synopsis = "old" };
            storedFilm.Comments.Add(new LocalComment { Comment = "kept" });
            // A scraped film with a different Id is ignored.
            container.Resolve<IFilmDataCopier>().Copy(new Cinema { Id = NewId(), Name = "Other" }, storedFilm);
            Assert.Equal("Stored", storedFilm.Name);
            container.Resolve<IFilmDataCopier>().Copy(new Cinema { Id = storedFilm.Id, Name = "Scraped", Actors = null }, storedFilm);
            // With the same Id, the name is copied and the stored synopsis is overwritten by the
            // scraped null. Comments stay, and a null actor list does not throw.
            Assert.Equal(new[] { "Scraped", null, "kept" }, new[] { storedFilm.Name, storedFilm.Synopsis, storedFilm.Comments.Single().Comment });

            var storedPerson = new Person { Id = NewId(), FullName = "Stored" };
            storedPerson.Likes.Add(new Like());
            container.Resolve<IPersonDataCopier>().Copy(new Person { Id = NewId(), FullName = "Other" }, storedPerson);
            container.Resolve<IPersonDataCopier>().Copy(new Person { Id = storedPerson.Id, FullName = "Scraped" }, storedPerson);
            Assert.Equal("Scraped", storedPerson.FullName);
            // The person copier also keeps stored likes when the Id matches.
            Assert.Single(storedPerson.Likes);

            var storedSeries = SeriesTests.NewSeries(Guid.NewGuid().ToString("N"), 2000);
            var seasons = storedSeries.Seasons.ToList();
            container.Resolve<ISeriesDataCopier>().Copy(new Series { Id = storedSeries.Id, Name = "Scraped", Seasons = null }, storedSeries);
            // A null scraped season list leaves the stored seasons as they were.
            Assert.Equal(seasons, storedSeries.Seasons);
            Assert.Throws<ArgumentNullException>(() => container.Resolve<ISeriesDataCopier>().Copy(null, storedSeries));
            Assert.Throws<ArgumentNullException>(() => container.Resolve<IActorsDataCopier>().Copy(memory, null));
        }

        [Fact]
        public void ListsAreCompletedAndLikedRolesCleaned()
        {
            var container = UnityContainerCommon.GetContainer();
            var persons = Enumerable.Range(0, 4).Select(a => new PersonBase { Id = NewId(), FullName = a.ToString() }).ToList();
            var destination = new List<PersonBase> { persons[3], persons[1], persons[2] };
            // Persons 1 and 2 are in both lists, 3 is only in the destination, and 0 only in the
            // source. The result 1,2,3,0 puts the shared ones first, then 3, and appends the
            // missing 0.
            container.Resolve<IMissingDataListCompletor>().Complete(new List<PersonBase> { persons[0], persons[1], persons[2] }, destination);
            Assert.Equal("1,2,3,0", string.Join(",", destination.Select(a => a.FullName)));

            var role = new RoleLiked { Person = new Actor { Id = NewId(), Role = "Hero", EvaluateElement = new EvaluatedElement() } };
            var series = new SeriesLiked { SeasonLikeds = new List<SeasonLiked> { new SeasonLiked { EpisodeLikeds = new List<EpisodeLiked> { new EpisodeLiked { Roles = new List<RoleLiked> { role } } } }, new SeasonLiked { EpisodeLikeds = null } } };
            // Null SeasonLikeds and null EpisodeLikeds are skipped without error.
            container.Resolve<IActorBaseCleaner>().Clean(new List<SeriesLiked> { series, new SeriesLiked { SeasonLikeds = null } });
            // The full Actor is replaced by a plain ActorBase that keeps the role.
            Assert.IsType<ActorBase>(role.Person);
            Assert.Equal("Hero", role.Person.Role);
        }

        [Fact]
        public void ActiveEntitiesAreSavedAndFoundByTheirEntity()
        {
            var container = UnityContainerCommon.GetContainer();
            var entityId = NewId();
            var entity = new ActiveEntity { EntityId = entityId, Type = ActiveEntityType.Season };
            // The first Update inserts the entity, which is then found by its EntityId.
            container.Resolve<IActiveEntityUpdater>().Update(entity);
            var stored = container.Resolve<IActiveEntitiesProvider>().GetActiveEntityByEnitityId(entityId);
            Assert.Equal(ActiveEntityType.Season, stored.Type);

            stored.Comments.Add(new LocalComment { Id = Guid.NewGuid(), Comment = "active" });
            // A second Update saves the added comment. An unknown EntityId returns null rather
            // than throwing.
            container.Resolve<IActiveEntityUpdater>().Update(stored);
            Assert.Equal("active", container.Resolve<IActiveEntitiesProvider>().GetActiveEntityByEnitityId(entityId).Comments.Single().Comment);
            Assert.Null(container.Resolve<IActiveEntitiesProvider>().GetActiveEntityByEnitityId(NewId()));
        }
    }
}
