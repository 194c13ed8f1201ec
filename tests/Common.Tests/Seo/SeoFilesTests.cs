/*
 * Checks end to end that posts and movie notes produce SEO pages and share images on the FTP
 * server, and that the file handlers and image generators refuse bad arguments. Each test creates
 * its own data with fresh ids and triggers the feature through the Unity container. It then polls
 * the FTP server with Arrived until the expected path downloads, and inspects the page text or the
 * PNG size. The FTP host, credentials and public locations come from the app settings. NewUser and
 * Logger are used through the static import of EpisodeNoteTests.
 */
using System;
using System.Configuration;
using System.Drawing;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using Common.Containers;
using Common.Core.Files.Recorders;
using Common.Core.Images.Recorders;
using Common.Core.Users.UserPosts.Builders;
using Common.Core.Activities.Models;
using Common.Datas;
using Common.Exceptions;
using Common.Notes;
using Common.SharedObject;
using Common.SharedObject.Cinemas;
using Evrifen.Service.Utilities;
using MongoDB.Bson;
using Unity;
using Xunit;
using static Common.Tests.Notes.EpisodeNoteTests;

namespace Common.Tests.Seo
{
    public class SeoFilesTests
    {
        private static readonly IUnityContainer Container = UnityContainerCommon.GetContainer();
        private static string Setting(string key) => ConfigurationManager.AppSettings[key];
        private static string NewId() => ObjectId.GenerateNewId().ToString();

        /// <summary>
        /// Downloads one path relative to the ftp-host setting with the ftp-user and ftp-password
        /// credentials; WebClient reports a missing file as a WebException, which Arrived relies
        /// on.
        /// </summary>
        private static byte[] ReadFtp(string path) =>
            new WebClient { Credentials = new NetworkCredential(Setting("ftp-user"), Setting("ftp-password")) }.DownloadData(Setting("ftp-host") + path);

        // the uploads run in the background of the callers' jobs: waits for the file to arrive on the FTP server
        internal static byte[] Arrived(string path)
        {
            // Polls once a second: failed attempts 0 to 119 sleep and retry, giving the file about
            // two minutes; when attempt 120 fails the filter is false and the WebException fails
            // the test.
            for (var i = 0; ; i++)
            {
                // Only WebException is retried; any other error fails at once.
                try { return ReadFtp(path); }
                catch (WebException) when (i < 120) { Thread.Sleep(1000); }
            }
        }

        internal static string ArrivedText(string path) => Encoding.UTF8.GetString(Arrived(path));

        /// <summary>
        /// Decodes the downloaded bytes as an image only to read its pixel size.
        /// </summary>
        internal static Size PngSize(string path)
        {
            using (var image = Image.FromStream(new MemoryStream(Arrived(path))))
                return image.Size;
        }

        /// <summary>
        /// Expected text is HTML-encoded and then passed through ReplaceAccentsByIsoCode, so a
        /// title with an accent such as scénario is looked for in that form rather than as typed.
        /// </summary>
        private static string Encoded(string text) => WebUtility.HtmlEncode(text).ReplaceAccentsByIsoCode();

        [Fact]
        public void PostSeoFileArrivesFilledWithThePost()
        {
            var user = NewUser();
            // Absolute poster URL under public-client-location, used as the body's only img so the
            // twitter:image meta can be matched against it.
            var poster = Setting("public-client-location") + "poster.png";
            var response = (UserPostResponse)Container.Resolve<IUserPostHandler>(Logger)
                .Build(user, "Mon titre", $"<p>Un <b>grand</b> film</p><img src=\"{poster}\">");

            // The page is named by UserPost.Id, while the activity link checked last uses the
            // response's own Id.
            var html = ArrivedText($"/Users/{user}/Posts/{response.UserPost.Id}.html");
            Assert.Contains("<title>Mon titre</title>", html);
            // The description is the body without its tags: <p>Un <b>grand</b> film</p> is
            // expected as Un grand film.
            Assert.Contains("name=\"description\" content=\"Un grand film\"", html);
            Assert.Contains("content=\"summary_large_image\"", html);
            Assert.Contains($"name=\"twitter:image\" content=\"{poster}\"", html);
            Assert.Contains($"/profil.activity/{user}/{response.Id}\"", html);
        }

        [Fact]
        public void MovieNoteImageAndSeoFilesArriveFilledWithTheNote()
        {
            // The GUID makes the movie name and link unique to this run.
            var tag = Guid.NewGuid().ToString("N");
            var movie = new Cinema { Id = NewId(), Name = "Film" + tag, Link = "/movie/" + tag };
            MongoContext.Instance.CinemaFactory.Add(movie);
            var user = NewUser();
            var note = Container.Resolve<IMovieCategoryNoter>(Logger).Note(user, movie.Id, null, 4, "p", EvaluateElementType.Scenario).Id.Value;

            var html = ArrivedText($"/Users/{user}/Notes/{note}.html");
            // A 4 on Scenario gives the title 4/5 pour le scénario du film plus the name, compared
            // in encoded form.
            Assert.Contains($"<title>{Encoded($"4/5 pour le scénario du film {movie.Name}")}</title>", html);
            Assert.Contains($"content=\"{Setting("images-public-location")}/Users/{user}/Notes/{note}.png\"", html);
            // The share image must be exactly 600 by 315 pixels.
            Assert.Equal(new Size(600, 315), PngSize($"/Users/{user}/Notes/{note}.png"));
            // A second page named by the movie id is expected as well; only the end of its title
            // is pinned, not the leading score.
            Assert.Contains($"/5 pour le film {movie.Name}</title>", ArrivedText($"/Users/{user}/Notes/{movie.Id}.html"));
        }

        [Fact]
        public void FileHandlersAndImageGeneratorsRefuseMissingIdsAndUnknownEntities()
        {
            // Each call changes one argument from a valid set so the exception pins which check
            // fires; Assert.Throws accepts only that exact type.
            var user = NewUser();
            var movie = new Cinema { Id = NewId(), Name = "M", Link = "/movie/" + Guid.NewGuid() };
            MongoContext.Instance.CinemaFactory.Add(movie);
            var posts = Container.Resolve<IUserPostFileHandler>(Logger);
            Assert.Throws<ArgumentNullException>(() => posts.Upload(null, NewId(), NewId()));
            // A random user id fails on the user before the post is looked up.
            Assert.Throws<UserNotExistException>(() => posts.Upload(NewId(), NewId(), NewId()));
            Assert.Throws<UserPostNotExistException>(() => posts.Upload(user, NewId(), NewId()));
            var notes = Container.Resolve<IUserCategoryMovieNoteFileHandler>(Logger);
            // Guid.Empty as the note id counts as missing and gives ArgumentNullException rather
            // than a lookup error.
            Assert.Throws<ArgumentNullException>(() => notes.Upload(user, movie.Id, Guid.Empty, NewId()));
            Assert.Throws<MovieNotExistException>(() => notes.Upload(user, NewId(), Guid.NewGuid(), NewId()));
            // A fresh user has no liked entry for this movie, reported as
            // MovieLikedNotExistException.
            Assert.Throws<MovieLikedNotExistException>(() => Container.Resolve<IUserMovieGlobalNoteFileHandler>(Logger).Upload(user, movie.Id));
            Assert.Throws<UserRankingNotExistException>(() => Container.Resolve<IUserRankingFileHandler>(Logger).Upload(user, NewId(), NewId()));
            Assert.Throws<ArgumentNullException>(() => Container.Resolve<IUserNoteImageGenerator>(Logger).GetImage(user, movie.Id, null));
            Assert.Throws<UserNotExistException>(() => Container.Resolve<IUserRankingsImageHandler>(Logger).Detele(NewId(), NewId()));
        }
    }
}
