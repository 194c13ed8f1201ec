/*
 * Tests the generated files for a user ranking and the HTML helpers used on parsed pages. Building
 * a ranking must produce an HTML page and a PNG under the user's ranking path; the image handler
 * can upload the PNG again and then delete it, after which FTP no longer serves it. A small
 * WebPageParser subclass loads a note page in Chrome, and the text and image extractors are
 * checked on the parsed card. The test needs the app settings for Chrome, FTP and the public
 * locations.
 */
using System;
using System.Configuration;
using System.Drawing;
using System.Linq;
using System.Net;
using Common.Containers;
using Common.Core.Files.Recorders;
using Common.Core.Images.Recorders;
using Common.Core.Users.UserRankings;
using Common.Core.Users.UserRankings.Builders;
using Common.Datas;
using Common.PageParsers;
using Common.SharedObject.Cinemas;
using HtmlAgilityPack;
using MongoDB.Bson;
using OpenQA.Selenium;
using OpenQA.Selenium.Chrome;
using Unity;
using Xunit;
using static Common.Tests.Notes.EpisodeNoteTests;
using static Common.Tests.Seo.SeoFilesTests;

namespace Common.Tests.Seo
{
    public class GeneratedImagesTests
    {
        private static readonly IUnityContainer Container = UnityContainerCommon.GetContainer();
        /// <summary>
        /// Reads a key from the test configuration's appSettings.
        /// </summary>
        private static string Setting(string key) => ConfigurationManager.AppSettings[key];

        // a parser as the site's page parsers are written: Chrome loads the page, waits for its element and keeps the parsed page
        private class NotePageParser : WebPageParser
        {
            /// <summary>
            /// The address loaded by Parse; it must be set before Parse is called.
            /// </summary>
            public string Url;
            /// <summary>
            /// Exposes the base class's parsed page, which LoadPage fills.
            /// </summary>
            public HtmlNode Page => PageResult;

            public override void Parse()
            {
                // The driver is disposed as soon as the page is loaded, so the parsed HtmlNode is
                // all that remains afterwards.
                using (var driver = new ChromeDriver(Setting("chrome-driver-location"), ChromeOptionsProvider.GetChromeOptions()))
                    LoadPage(driver, Url);
            }

            /// <summary>
            /// Loading counts as finished once an element whose class contains note-card is
            /// present.
            /// </summary>
            protected override void WaitAllThingsLoaded(IWebDriver driver) => WaitAllThingsLoaded(driver, "//div[contains(@class,'note-card')]");
        }

        [Fact]
        public void RankingImageAndSeoFileArriveThenTheImageIsRemadeAndDeleted()
        {
            var user = NewUser();
            var movie = new Cinema { Id = ObjectId.GenerateNewId().ToString(), Name = "M", Link = "/movie/" + Guid.NewGuid() };
            MongoContext.Instance.CinemaFactory.Add(movie);
            var ranking = new UserMoviesRanking { UserId = user, Title = "Top" + Guid.NewGuid().ToString("N") };
            ranking.Items.Add(new UserRankingMovieItem { MovieId = movie.Id, Position = 1 });
            Container.Resolve<IUserRankingHandler>(Logger).Build(ranking);

            // The PNG and the HTML share the path /Users/{user}/Rankings/{ranking id}, differing
            // only in extension.
            var png = $"/Users/{user}/Rankings/{ranking.Id}.png";
            var html = ArrivedText($"/Users/{user}/Rankings/{ranking.Id}.html");
            Assert.Contains($"<title>{ranking.Title}</title>", html);
            // The HTML must point at the PNG through the public images location followed by that
            // path.
            Assert.Contains($"content=\"{Setting("images-public-location")}{png}\"", html);
            Assert.Equal(new Size(500, 400), PngSize(png));

            var images = Container.Resolve<IUserRankingsImageHandler>(Logger);
            Assert.Equal(Setting("images-public-location") + png, images.Upload(user, ranking.Id).Image);
            Assert.Equal(new Size(500, 400), PngSize(png));
            images.Detele(user, ranking.Id);
            // After deletion, an FTP download of the PNG path must fail with WebException.
            Assert.Throws<WebException>(() => new WebClient { Credentials = new NetworkCredential(Setting("ftp-user"), Setting("ftp-password")) }.DownloadData(Setting("ftp-host") + png));
        }

        [Fact]
        public void TextAndImagesComeOutOfAParsedPage()
        {
            var note = "n" + Guid.NewGuid().ToString("N");
            var parser = new NotePageParser { Url = $"{Setting("public-client-location")}seo.movie.note/u/m/{note}" };
            parser.Parse();
            var card = parser.Page.SelectSingleNode("//div[@class='seo-note-container']").InnerHtml;

            // The card's text comes back as a single string with the & decoded.
            Assert.Equal($"Note {note} & critique", Container.Resolve<ITextFromHtmlProvider>().GetText(card));
            var image = Container.Resolve<IImagesFromHtmlProvider>().GetImages(card).Single();
            // The extractor returns one image with an absolute address, Height 200 and Width 400,
            // in that tuple order.
            Assert.Equal((Setting("public-client-location") + "poster.png", 200, 400), (image.Image, image.Height, image.Width));
        }
    }
}
