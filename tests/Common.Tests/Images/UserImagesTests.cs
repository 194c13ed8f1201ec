/*
 * Uploads a small base64 PNG data URI through each image handler. It then follows the file to the
 * FTP server, the user's record, the movie or episode note it belongs to, and the user's photo
 * list. After deleting, it checks every place again. Users, the series and the logger override
 * come from EpisodeNoteTests helpers, and notes are created first because category and role images
 * attach to a note id. The last test checks the exceptions for bad data URIs and for unknown
 * users, films and notes.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Net;
using Common.Containers;
using Common.Core._Series.Episodes.Notes;
using Common.Core.Images.Recorders;
using Common.Core.Users.Images;
using Common.Exceptions;
using Common.Notes;
using Common.Providers._Series;
using Common.Providers.Movies;
using Common.Providers.Users;
using Common.SharedObject;
using Common.SharedObject.Cinemas;
using Common.SharedObject.Conversations;
using Common.Tests.Notes;
using MongoDB.Bson;
using Unity;
using Xunit;

namespace Common.Tests.Images
{
    public class UserImagesTests
    {
        private const string Data = "iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mP8z8BQDwAEhQGAhKmMIQAAAABJRU5ErkJggg==";
        /// <summary>
        /// The handlers take the full data URI, while the FTP copy must equal the decoded Data
        /// bytes exactly.
        /// </summary>
        private const string Png = "data:image/png;base64," + Data;
        private static readonly IUnityContainer Container = UnityContainerCommon.GetContainer();

        // reads the file back from the FTP server, at the path of its public address
        private static byte[] ReadFtp(string image) =>
            new WebClient { Credentials = new NetworkCredential(ConfigurationManager.AppSettings["ftp-user"], ConfigurationManager.AppSettings["ftp-password"]) }
                .DownloadData(ConfigurationManager.AppSettings["ftp-host"] + new Uri(image).AbsolutePath);

        private static UserConversations User(string id) => Container.Resolve<IUserProvider>().GetUserByIdentifier(id);

        // uploads, finds the same bytes on the FTP server and the photo in each place, deletes, and sees both gone
        private static void UploadAndDelete(Func<string, Photo> upload, Action<string> delete, params Func<IEnumerable<Photo>>[] places)
        {
            // The places are delegates, so each check reads fresh state after the upload and again
            // after the delete.
            var photo = upload(Png);
            Assert.Equal((1, 1), (photo.Height, photo.Width));
            Assert.Equal(Convert.FromBase64String(Data), ReadFtp(photo.Image));
            Assert.All(places, place => Assert.Equal(photo.Image, place().Single().Image));
            delete(photo.Image);
            Assert.Throws<WebException>(() => ReadFtp(photo.Image));
            // A place may come back null once emptied, which counts as empty here.
            Assert.All(places, place => Assert.Empty(place() ?? new List<Photo>()));
        }

        [Fact]
        public void UserAndProfileImagesAreUploadedListedPagedAndDeleted()
        {
            var user = EpisodeNoteTests.NewUser();
            var images = Container.Resolve<IUserImageHandler>(EpisodeNoteTests.Logger);
            var photos = Container.Resolve<IUserImagesProvider>();
            // A general image shows on the user record and in the paged list; a profile image
            // shows only in the user's Photos. Both are deleted again, so the next two uploads are
            // the only photos left.
            UploadAndDelete(d => images.Upload(user, d), url => images.Delete(user, url), () => User(user).Images, () => photos.GetPhotos(user, 0, 10));
            var profile = Container.Resolve<IUserProfileImageHandler>(EpisodeNoteTests.Logger);
            UploadAndDelete(d => profile.Upload(user, d), url => profile.Delete(user, url), () => User(user).Photos);

            var first = images.Upload(user, Png);
            var second = images.Upload(user, Png);
            // Taking 1 from 0 gives the second upload, and 1 with 5 returns only the first. So the
            // newest photo comes first, and the two numbers act as a skip and a count over the two
            // photos.
            Assert.Equal(second.Id, photos.GetPhotos(user, 0, 1).Single().Id);
            Assert.Equal(first.Id, photos.GetPhotos(user, 1, 5).Single().Id);
        }

        [Fact]
        public void MovieNoteImagesAreUploadedOnTheUsersNoteAndTheMovieThenDeleted()
        {
            // The movie needs an actor with a link, because the role note below refers to the
            // actor by that link.
            var movie = new Cinema { Id = ObjectId.GenerateNewId().ToString(), Name = "M", Link = "/movie/" + Guid.NewGuid() };
            movie.Actors.Add(new Common.SharedObject.PersonBases.Actor { Id = ObjectId.GenerateNewId().ToString(), FullName = "A", Link = "/person/" + Guid.NewGuid() });
            Common.Datas.MongoContext.Instance.CinemaFactory.Add(movie);
            var user = EpisodeNoteTests.NewUser();
            var photos = Container.Resolve<IUserImagesProvider>();
            Cinema Movie() => Container.Resolve<IMoviesProvider>().GetMovieById(movie.Id);

            // The category note's nullable id is unwrapped, since the image handler attaches
            // images to that note id.
            var category = Container.Resolve<IMovieCategoryNoter>(EpisodeNoteTests.Logger).Note(user, movie.Id, null, 4, "p", EvaluateElementType.Scenario).Id.Value;
            var categories = Container.Resolve<IUserMovieCategoryImageHandler>(EpisodeNoteTests.Logger);
            // A category image must appear in three places: the user's local critic, the movie's
            // evaluate-element item, and the user's photo list.
            UploadAndDelete(d => categories.Upload(user, movie.Id, category, d), url => categories.Delete(user, movie.Id, category, url),
                () => User(user).Movies.Elements.Single().LocalCritics.Elements.Single().Photos,
                () => Movie().LocalCritics.EvaluateElements.Single().Items.Single().Photos,
                () => photos.GetPhotos(user, 0, 10));

            // The role note names the actor by its link, and its images appear on the user's role
            // and on the actor's evaluate element.
            var role = Container.Resolve<IMovieActorNoter>(EpisodeNoteTests.Logger).Note(user, movie.Id, null, 3, movie.Actors[0].Link).Id.Value;
            var roles = Container.Resolve<IUserMovieRoleImageHandler>(EpisodeNoteTests.Logger);
            UploadAndDelete(d => roles.Upload(user, movie.Id, role, d), url => roles.Delete(user, movie.Id, role, url),
                () => User(user).Movies.Elements.Single().Roles.Single().Photos,
                () => Movie().Actors.Single().EvaluateElement.Items.Single().Photos,
                () => photos.GetPhotos(user, 0, 10));
        }

        [Fact]
        public void EpisodeNoteImagesAreUploadedOnTheUsersNoteAndTheEpisodeThenDeleted()
        {
            var series = EpisodeNoteTests.NewSeries();
            // The episode handlers address an episode by series, season and episode ids, in that
            // order.
            string se = series.Id, sa = series.Seasons[0].Id, ep = series.Seasons[0].Episodes[0].Id;
            var user = EpisodeNoteTests.NewUser();
            var photos = Container.Resolve<IUserImagesProvider>();
            Common.SharedObject.ESeries.Episode Episode() => Container.Resolve<ISeriesProvider>().GetSeriesId(se).Seasons.Single().Episodes.Single();
            // Liked reads the episode entry on the user's record again on each call, so it sees
            // the state after each upload or delete.
            EpisodeLiked Liked() => User(user).Series.Elements.Single().SeasonLikeds.Single().EpisodeLikeds.Single();

            var category = Container.Resolve<IEpisodeCategoryHandler>(EpisodeNoteTests.Logger).Note(user, se, sa, ep, null, 4, "p", EvaluateElementType.Comedy).Id.Value;
            var categories = Container.Resolve<IUserEpisodeCategoryImageHandler>(EpisodeNoteTests.Logger);
            UploadAndDelete(d => categories.Upload(user, se, sa, ep, category, d), url => categories.Delete(user, se, sa, ep, category, url),
                () => Liked().LocalCritics.Elements.Single().Photos,
                () => Episode().LocalCritics.EvaluateElements.Single().Items.Single().Photos,
                () => photos.GetPhotos(user, 0, 10));

            // Here the actor link comes before the null note id, unlike the argument order of the
            // movie actor noter.
            var role = Container.Resolve<IEpisodeRoleHandler>(EpisodeNoteTests.Logger).Note(user, se, sa, ep, series.Seasons[0].Episodes[0].Actors[0].Link, null, 2, "p").Id.Value;
            var roles = Container.Resolve<IUserEpisodeRoleImageHandler>(EpisodeNoteTests.Logger);
            UploadAndDelete(d => roles.Upload(user, se, sa, ep, role, d), url => roles.Delete(user, se, sa, ep, role, url),
                () => Liked().Roles.Single().Photos,
                () => Episode().Actors.Single().EvaluateElement.Items.Single().Photos,
                () => photos.GetPhotos(user, 0, 10));
        }

        [Fact]
        public void UploadsRefuseBadImagesUnknownUsersAndEntities()
        {
            var user = EpisodeNoteTests.NewUser();
            var unknown = ObjectId.GenerateNewId().ToString();
            var images = Container.Resolve<IUserImageHandler>(EpisodeNoteTests.Logger);

            // A string that is not a data URI raises ArgumentNullException, while an image/tiff
            // data URI raises InvalidOperationException.
            Assert.Throws<ArgumentNullException>(() => images.Upload(user, "not an image"));
            Assert.Throws<InvalidOperationException>(() => images.Upload(user, "data:image/tiff;base64," + Data));
            Assert.Throws<UserNotExistException>(() => images.Upload(unknown, Png));
            Assert.Throws<UserNotExistException>(() => Container.Resolve<IUserImagesProvider>().GetPhotos(unknown, 0, 1));
            Assert.Throws<ArgumentNullException>(() => Container.Resolve<IUserProfileImageHandler>(EpisodeNoteTests.Logger).Upload(user, ""));
            // An unknown movie makes the role handler raise MovieNotExistException. The category
            // handler given Guid.Empty as the note id raises ArgumentNullException.
            Assert.Throws<MovieNotExistException>(() => Container.Resolve<IUserMovieRoleImageHandler>(EpisodeNoteTests.Logger).Upload(user, unknown, Guid.NewGuid(), Png));
            Assert.Throws<ArgumentNullException>(() => Container.Resolve<IUserMovieCategoryImageHandler>(EpisodeNoteTests.Logger).Upload(user, unknown, Guid.Empty, Png));
            Assert.Throws<SeriesNotExistException>(() => Container.Resolve<IUserEpisodeCategoryImageHandler>(EpisodeNoteTests.Logger).Upload(user, unknown, unknown, unknown, Guid.NewGuid(), Png));
            // None of the refused uploads left an image on the user's record. A null list counts
            // as empty.
            Assert.Empty(User(user).Images ?? new List<PhotoWithPersons>());
        }
    }
}
