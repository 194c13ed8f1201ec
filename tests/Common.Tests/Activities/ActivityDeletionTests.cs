/*
 * Tests the deletion of user activities whose comment, like, critic or note is gone. Each test
 * stores fresh entities and users with unique tags in the shared MongoContext and creates real
 * activities through the resolved handlers. It then adds "isolated" activities whose target ids
 * were never created and checks what is removed. Three paths are checked: the per-type deletors,
 * the bulk IIsolatedActivitiesDeletor and IActivityUpdater.
 */
using System;
using System.Linq;
using Common.Containers;
using Common.Core.Activities.Deletors;
using Common.Core.Critics;
using Common.Datas;
using Common.Datas.CollectionFactories.Activities;
using Common.Exceptions;
using Common.Notes;
using Common.Providers.Users;
using Common.SharedObject.Cinemas;
using Common.SharedObject.ENews;
using Common.SharedObject.ESeries;
using Common.SharedObject.PersonBases;
using Common.SharedObject.Persons;
using Common.Updaters.Activities;
using Common.Updaters.Comments;
using Common.Updaters.Likers;
using MongoDB.Bson;
using NLog;
using Unity;
using Unity.Resolution;
using Xunit;

namespace Common.Tests.Activities
{
    [Collection(nameof(ActivitiesCollection))]
    public class ActivityDeletionTests
    {
        private static readonly IUnityContainer Container = UnityContainerCommon.GetContainer();
        /// <summary>
        /// A property, so each read builds a new override; it only reaches constructors whose
        /// parameter is named exactly "logger".
        /// </summary>
        private static ParameterOverride Logger => new ParameterOverride("logger", LogManager.GetCurrentClassLogger());
        /// <summary>
        /// Gives an id in the store's format; it is used both for new entities and for ids that are
        /// known to match nothing.
        /// </summary>
        private static string NewId() => ObjectId.GenerateNewId().ToString();
        /// <summary>
        /// Resolves the deletor registered under the activity's own Type name; the
        /// InvalidCastException asserted below shows that a deletor only accepts its own kind.
        /// </summary>
        private static IUserActivityDeletor Deletor(ActivityData activity) => Container.Resolve<IUserActivityDeletor>(activity.Type.ToString());

        private static Cinema NewMovie()
        {
            // The "N" format gives 32 hex digits without hyphens, which keeps names and links
            // unique on a database reused between runs.
            var tag = Guid.NewGuid().ToString("N");
            var movie = new Cinema { Id = NewId(), Name = "M" + tag, Link = "/movie/" + tag };
            // The single actor gives IMovieActorNoter a role link to note.
            movie.Actors.Add(new Actor { Id = NewId(), FullName = "A" + tag, Link = "/person/" + tag });
            MongoContext.Instance.CinemaFactory.Add(movie);
            return movie;
        }

        /// <summary>
        /// An activity whose comment, like, critic or note is not (or no longer) there
        /// </summary>
        private static T Isolated<T>(string userId, Func<ActivityData, T> make) where T : ActivityData => make(Container.Resolve<IActivityFactory>().Create(userId));

        /// <summary>
        /// Seven real activities are made, one per handler call, plus nine isolated ones; only the
        /// nine must be deleted.
        /// </summary>
        [Fact]
        public void DeletorsRemoveOnlyTheActivitiesWhoseTargetIsGone()
        {
            var tag = Guid.NewGuid().ToString("N");
            var movie = NewMovie();
            var series = new Series { Id = NewId(), Name = "S" + tag, Link = "/series/" + tag };
            MongoContext.Instance.SeriesFactory.Add(series);
            var person = new Person { Id = NewId(), Name = "P" + tag, Link = "/person/p" + tag };
            MongoContext.Instance.PersonFactory.Add(person);
            var news = new News { Id = NewId(), Title = "N" + tag, Date = DateTime.UtcNow };
            MongoContext.Instance.NewsCollectionFactory.Add(news);
            var alice = ActivityFeedTests.NewUser();

            Container.Resolve<IEntityCommentHandler>(EntityCommentHandlerType.Movie.ToString()).AddComment(alice, movie.Id, "c");
            Container.Resolve<IEntityLiker>(EntityLikerType.Movie.ToString()).Like(alice, movie.Id);
            Container.Resolve<INoteCriticFilmHandler>(CriticFilmType.Movie.ToString(), Logger).CriticFilm(alice, movie.Id, null, 4, "good");
            Container.Resolve<IMovieActorNoter>(Logger).Note(alice, movie.Id, null, 3, movie.Actors[0].Link);
            Container.Resolve<IEntityCommentHandler>(EntityCommentHandlerType.Series.ToString()).AddComment(alice, series.Id, "c");
            Container.Resolve<IEntityLiker>(EntityLikerType.Person.ToString()).Like(alice, person.Id);
            Container.Resolve<IEntityLiker>(EntityLikerType.News.ToString()).Like(alice, news.Id);
            // Read after the seven handler calls, so that live holds exactly their activity ids;
            // the user is then changed only in memory.
            var user = Container.Resolve<IUserProvider>().GetUserByIdentifier(alice);
            var live = user.Activities.Select(a => a.Id).ToList();
            // Every isolated activity points at a stored movie, series, person or news, but at a
            // comment, critic, note or category that was never made, or at a fresh liker id with
            // no like.
            var isolated = new ActivityData[]
            {
                Isolated(alice, a => new CommentOnMovieData(a) { MovieId = movie.Id, CommentId = Guid.NewGuid(), CommentatorId = alice }),
                Isolated(alice, a => new LikeOnMovieData(a) { MovieId = movie.Id, LikerId = NewId() }),
                Isolated(alice, a => new CriticOnMovieData(a) { MovieId = movie.Id, CriticId = Guid.NewGuid(), UserCritic = alice }),
                Isolated(alice, a => new NoteOnMovieRoleData(a) { MovieId = movie.Id, RoleNote = Guid.NewGuid(), RoleNoterId = alice }),
                Isolated(alice, a => new CommentOnSeriesData(a) { SeriesId = series.Id, CommentId = Guid.NewGuid(), CommentatorId = alice }),
                Isolated(alice, a => new LikeOnPersonData(a) { PersonId = person.Id, LikerId = NewId() }),
                Isolated(alice, a => new LikeOnNewsData(a) { NewsId = news.Id, LikerId = NewId() }),
                Isolated(alice, a => new ReactionOnCommentCategoryData(a) { MovieId = movie.Id, CategoryNoteId = Guid.NewGuid(), CommentParentId = Guid.NewGuid() }),
                Isolated(alice, a => new ReactionOnCommentRoleNoteData(a) { MovieId = movie.Id, RoleNoteId = Guid.NewGuid(), CommentParentId = Guid.NewGuid() }),
            };
            user.Activities.AddRange(isolated);

            // ToList snapshots the list because Delete removes from user.Activities; the Where is
            // lazy, so the deletions happen only when the next line enumerates deleted.
            var deleted = user.Activities.ToList().Where(a => Deletor(a).Delete(user, a.Id)).Select(a => a.Id);
            Assert.Equal(isolated.Select(a => a.Id), deleted);
            // 7 is one activity for each handler call above; a handler adding none or two would
            // fail here.
            Assert.Equal(7, live.Count);
            // The live activities are kept, and kept in their order.
            Assert.Equal(live, user.Activities.Select(a => a.Id));
        }

        [Fact]
        public void DeletorRefusesAMissingUserAnotherKindOfActivityAndAGoneMovie()
        {
            var movie = NewMovie();
            var alice = ActivityFeedTests.NewUser();
            // Built as a LikeOnMovieData so that the comment deletor can be handed a like.
            var like = Isolated(alice, a => new LikeOnMovieData(a) { MovieId = movie.Id, LikerId = alice });
            // The movie id is new, so this comment points at a movie that was never stored.
            var gone = Isolated(alice, a => new CommentOnMovieData(a) { MovieId = NewId(), CommentId = Guid.NewGuid(), CommentatorId = alice });
            var user = Container.Resolve<IUserProvider>().GetUserByIdentifier(alice);
            user.Activities.AddRange(new ActivityData[] { like, gone });
            var deletor = Deletor(gone);

            Assert.Throws<ArgumentNullException>(() => deletor.Delete(null, gone.Id));
            // An unknown activity id answers false instead of throwing.
            Assert.False(deletor.Delete(user, NewId()));
            Assert.Throws<InvalidCastException>(() => deletor.Delete(user, like.Id));
            // A missing movie throws rather than counting the activity as deleted.
            Assert.Throws<MovieNotExistException>(() => deletor.Delete(user, gone.Id));
        }

        [Fact]
        public void IsolatedActivitiesAreDeletedFromTheUserAndTheActivities()
        {
            var movie = NewMovie();
            var alice = ActivityFeedTests.NewUser();
            var comment = Container.Resolve<IEntityCommentHandler>(EntityCommentHandlerType.Movie.ToString()).AddComment(alice, movie.Id, "c");
            Container.Resolve<INoteCriticFilmHandler>(CriticFilmType.Movie.ToString(), Logger).CriticFilm(alice, movie.Id, null, 4, "good");
            // Read after the real comment and critic, so live holds their two activity ids.
            var live = Container.Resolve<IUserProvider>().GetUserByIdentifier(alice).Activities.Select(a => a.Id).ToList();
            var isolated = Isolated(alice, a => new CommentOnMovieData(a) { MovieId = movie.Id, CommentId = Guid.NewGuid(), CommentatorId = alice });
            var user = Container.Resolve<IUserProvider>().GetUserByIdentifier(alice);
            user.Activities.Add(isolated);
            // The bulk deletor works on stored data, so the isolated activity is saved both in the
            // user document and in the Activities collection.
            MongoContext.Instance.UserConversationFactory.UpdateUser(user);
            MongoContext.Instance.Activities.Add(isolated);

            Container.Resolve<IIsolatedActivitiesDeletor>().Delete();

            Assert.Equal(live, Container.Resolve<IUserProvider>().GetUserByIdentifier(alice).Activities.Select(a => a.Id));
            var activities = Container.Resolve<IUserActivitiesProvider>();
            // The real comment's activity must survive the sweep.
            Assert.True(activities.ExistByMovieCommentId(comment.Id));
            Assert.All(live, id => Assert.NotNull(activities.GetActivityData(id)));
            Assert.Null(activities.GetActivityData(isolated.Id));
        }

        [Fact]
        public void ActivityUpdaterRemovesTheNoteOfAnEpisodeCategory()
        {
            // Stored only in the Activities collection, with random series and category ids; no
            // user document refers to it.
            var note = Isolated(ActivityFeedTests.NewUser(), a => new NoteOnEpisodeCategoryData(a) { SeriesId = NewId(), CategoryNoteId = Guid.NewGuid() });
            MongoContext.Instance.Activities.Add(note);

            // Removing by category note id alone must delete the stored activity.
            Container.Resolve<IActivityUpdater>().RemoveNoteCategoryEpisode(note.CategoryNoteId);

            Assert.Null(Container.Resolve<IUserActivitiesProvider>().GetActivityData(note.Id));
        }
    }
}
