/*
 * Checks the pure note and critic rules resolved from the container, without touching stored data.
 * They cover the global note of a liked movie, range summaries and per-user averaging of critics,
 * and the choice of a principal critic. They also cover the finders for noter ids and nested
 * comments, and the list reordering classifier. Small helpers build the items and format the
 * results as strings for compact comparisons.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Containers;
using Common.Core.Critics.Builders;
using Common.Core.Critics.Models;
using Common.SharedObject;
using Common.SharedObject.Cinemas;
using Common.SharedObject.Conversations;
using Common.SharedObject.PersonBases;
using Common.SharedObject.Persons;
using Common.Updaters.Movies;
using Unity;
using Xunit;

namespace Common.Tests.Parts
{
    public class NotesCriticsRulesTests
    {
        private static readonly IUnityContainer Container = UnityContainerCommon.GetContainer();

        /// <summary>
        /// Each item gets a fresh Guid, so items are never equal by id.
        /// </summary>
        private static EvaluatedItem Item(string noter, double note, string comment = null) => new EvaluatedItem { Id = Guid.NewGuid(), Noter = noter, Note = note, Comment = comment };

        /// <summary>
        /// Formats each (id, flag) tuple as "id:flag", joined with commas, for a single string
        /// comparison.
        /// </summary>
        private static string Ids(IEnumerable<Tuple<string, bool>> ids) => string.Join(",", ids.Select(a => a.Item1 + ":" + a.Item2));

        [Fact]
        public void GlobalNoteIsTheRoundedAverageOfTheGivenDegrees()
        {
            var provider = Container.Resolve<IGlobalNoteProvider>();
            var liked = new MovieLiked
            {
                Critics = new List<ElementBaseLiked> { new ElementBaseLiked { Degree = 5 }, new ElementBaseLiked { Degree = 0 } },
                LocalCritics = new FilmLikedEvaluatePack { Elements = new List<FilmItemLiked> { new FilmItemLiked { Degree = 4 } } },
                Roles = new List<RoleLiked> { new RoleLiked { Degree = 4 }, null },
            };
            // The degrees are 5, 0, 4 and 4, and the null role is skipped. The zero is left out as
            // well: (5 + 4 + 4) / 3 = 4.33, which rounds to 4.3, whereas counting the zero would
            // give 3.25.
            Assert.Equal(4.3, provider.GetGlobalNote(liked));
            // With nothing to average, the global note is 0 rather than an error.
            Assert.Equal(0, provider.GetGlobalNote(new MovieLiked { Critics = null, LocalCritics = null, Roles = new List<RoleLiked>() }));
            Assert.Throws<ArgumentNullException>(() => provider.GetGlobalNote(null));
        }

        [Fact]
        public void SummariesCountTheNotesOfTheirRangeAndUsersGetOneAveragedCritic()
        {
            var summary = Container.Resolve<ICriticItemSummaryResponseBuilder>();
            // The text "null" stands for no comment in these checks, and the null entry checks
            // that missing items are skipped.
            var critics = new List<EvaluatedItem> { Item("a", 0), Item("a", 1, "x"), Item("b", 2.5, "null"), Item("c", 3, "y"), Item("d", 5), null };
            string Summary(double min, double max, MetricType type) =>
                summary.GetResponse(critics, min, max, type) is CriticItemSummaryResponse a ? $"{a.Note}/{a.NotersCount}/{a.CriticsCount}" : "none";
            // The result 2.3 is (0 + 1 + 2.5 + 3 + 5) / 5. There are four distinct noters, and two
            // critics because b's "null" text counts as no comment.
            Assert.Equal("2.3/4/2", Summary(0, 5, MetricType.Average));
            Assert.Equal("1/1/1", Summary(0, 1, MetricType.Max));
            // The note 3 is the higher of 2.5 and 3. There are two noters, b and c, and one
            // critic, since only c's "y" counts.
            Assert.Equal("3/2/1", Summary(2, 3, MetricType.Max));
            // For the same empty range, Max gives no summary object while Average gives a zeroed
            // one.
            Assert.Equal("none", Summary(3, 4, MetricType.Max));
            Assert.Equal("0/0/0", Summary(3, 4, MetricType.Average));
            Assert.Null(summary.GetResponse(null, 0, 5, MetricType.Average));

            var result = new List<EvaluatedItem> { Item("a", 5) };
            // Existing result entries are updated rather than duplicated: a keeps note 5 and takes
            // comment "x". Both b notes are averaged to 2.5 with comment "y", and the entries with
            // an empty noter or null are skipped.
            Container.Resolve<IUserEvaluatedItemsProcessor>().Compute(result, new List<EvaluatedItem> { Item("a", 1, "x"), Item("b", 2, "null"), Item("b", 3, "y"), Item("", 4), null });
            Assert.Equal("a:5:x,b:2.5:y", string.Join(",", result.Select(a => $"{a.Noter}:{a.Note}:{a.Comment}")));
        }

        [Fact]
        public void PrincipalCriticIsTheGeneralOneThenACommentedOneThenTheFirstMainCategory()
        {
            var finder = Container.Resolve<IPrincipalCriticFinder>();
            CriticItemResponse Critic(CriticItemType type, EvaluateElementType category = EvaluateElementType.General, string comment = null) => new CriticItemResponse
            {
                Type = type,
                Critic = type == CriticItemType.Category ? new EvaluatedItemFilm(Item("u", 3, comment)) { Type = category } : Item("u", 3, comment),
            };
            var role = Critic(CriticItemType.Role);
            var commented = Critic(CriticItemType.Role, comment: "c");
            var general = Critic(CriticItemType.General);
            var thriller = Critic(CriticItemType.Category, EvaluateElementType.Thriller);
            var comedy = Critic(CriticItemType.Category, EvaluateElementType.Comedy);
            // A General critic wins over every role, commented or not.
            Assert.Same(general, finder.Find(new List<CriticItemResponse> { role, commented, general }));
            // Without a General critic, a commented role beats the uncommented Comedy category.
            Assert.Same(commented, finder.Find(new List<CriticItemResponse> { role, comedy, commented }));
            // Comedy is chosen over Thriller even though Thriller comes first. A lone Thriller
            // still beats an uncommented role.
            Assert.Same(comedy, finder.Find(new List<CriticItemResponse> { role, thriller, comedy }));
            Assert.Same(thriller, finder.Find(new List<CriticItemResponse> { role, thriller }));
            Assert.Same(role, finder.Find(new List<CriticItemResponse> { role }));
            Assert.Throws<ArgumentNullException>(() => finder.Find(null));
        }

        [Fact]
        public void FindersGiveEachNoterOnceTheNestedCommentAndTheListOrder()
        {
            var critics = new List<EvaluatedItem> { Item("a", 1, "null"), Item("b", 2, "x"), Item("a", 3, "y") };
            // a is listed once, with False, matching its first item whose comment is "null",
            // although its later item has a comment.
            Assert.Equal("a:False,b:True", Ids(Container.Resolve<IUserIdsFromCriticsFinder>().GetIds(critics)));
            Assert.Empty(Container.Resolve<IUserIdsFromCriticsFinder>().GetIds(null));
            var actors = new List<Actor> { new Actor(), new Actor { EvaluateElement = new EvaluatedElement { Items = new List<EvaluatedItem> { Item("c", 2, "z"), Item("a", 1), Item("c", 4) } } } };
            // The actor without an EvaluateElement is skipped, and c keeps True from its first,
            // commented item.
            Assert.Equal("c:True,a:False", Ids(Container.Resolve<IUserIdsFromRolesFinder>().GetIds(actors)));
            var categories = new List<EvaluatedElement> { new EvaluatedElement(), new EvaluatedElement { Items = critics } };
            // Over the same critics, the local critics finder flags a as True, unlike the user ids
            // finder above.
            Assert.Equal("a:True,b:True", Ids(Container.Resolve<IUserIdsFromLocalCriticsFinder>().GetIds(categories)));

            var deep = new LocalComment { Id = Guid.NewGuid() };
            var middle = new LocalComment { Id = Guid.NewGuid(), Comments = { deep } };
            var movie = new Cinema { Comments = new List<LocalComment> { new LocalComment { Id = Guid.NewGuid() }, new LocalComment { Id = Guid.NewGuid(), Comments = { middle } } } };
            var comments = Container.Resolve<ICommentRecursiveFinder>();
            // The search descends through nested replies, here two levels below a top-level
            // comment.
            Assert.Same(deep, comments.Find(movie, deep.Id));
            Assert.Same(middle, comments.Find(movie, middle.Id));
            Assert.Null(comments.Find(movie, Guid.NewGuid()));
            Assert.Throws<ArgumentNullException>(() => comments.Find(null, deep.Id));

            Person P(string id) => new Person { Id = id };
            var destination = new List<Person> { P("x"), P("a"), P("y"), P("b") };
            Container.Resolve<IDataListOrderClassifier>().Complete(new List<Person> { P("b"), P("z"), P("a") }, destination);
            // Items found in the source move to the front in source order: b, then a. z is absent
            // from the destination and ignored, and x and y keep their order after them.
            Assert.Equal("b,a,x,y", string.Join(",", destination.Select(a => a.Id)));
        }
    }
}
