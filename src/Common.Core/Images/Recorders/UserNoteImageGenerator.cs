/*
 * Renders a user's note page in a Chrome browser and captures the note as an image, for either a
 * movie note or an episode note. Both public overloads only build the page URL from the
 * public-client-location setting; the shared helper drives the browser, hands the element and a
 * note recorder to the screenshot service, and returns that service's result string.
 */
using System;
using System.Configuration;
using System.Threading;
using Common.Exceptions;
using Common.PageParsers;
using Evrifen.Service.Utilities;
using NLog;
using OpenQA.Selenium;
using OpenQA.Selenium.Chrome;
using OpenQA.Selenium.Support.UI;
using Unity;

namespace Common.Core.Images.Recorders
{
    public class UserNoteImageGenerator : ImageGenerator, IUserNoteImageGenerator
    {
        public UserNoteImageGenerator(ILogger logger) : base(logger)
        {
        }

        public string GetImage(string userId, string movieId, string noteId)
        {
            var noteUrl = string.Format("{0}seo.movie.note/{1}/{2}/{3}", ConfigurationManager.AppSettings["public-client-location"], userId, movieId, noteId);
            return GetLocalImage(userId, noteId, noteUrl);
        }

        public string GetImage(string userId,string seriesId, string seasonId, string episodeId, string noteId)
        {
            var noteUrl = string.Format("{0}seo.episode.note/{1}/{2}/{3}/{4}/{5}", ConfigurationManager.AppSettings["public-client-location"], userId, seriesId, seasonId, episodeId, noteId);
            return GetLocalImage(userId, noteId, noteUrl);
        }

        /// <summary>
        /// The saved file depends only on the user and note ids, so the movie, series, season and
        /// episode parts of the URL do not affect where the image goes.
        /// </summary>
        private string GetLocalImage(string userId, string noteId, string noteUrl)
        {
            if (userId.IsNullOrEmpty()) throw new ArgumentNullException("userId");
            if (noteId.IsNullOrEmpty()) throw new ArgumentNullException("noteId");

            // The using block quits the browser even when the wait, the capture or the result
            // check throws.
            using (var driver = new ChromeDriver(ConfigurationManager.AppSettings["chrome-driver-location"], ChromeOptionsProvider.GetChromeOptions()))
            {
                var localRecorder = Container.Resolve<IUserNoteImageLocalRecorder>();

                Logger.Info("init data");
                localRecorder.InitData(userId, noteId);

                Logger.Info(string.Format("launch page {0}", noteUrl));

                driver.Navigate().GoToUrl(noteUrl);

                var wait = new WebDriverWait(driver, TimeSpan.FromMinutes(5));
                // Blocks for up to five minutes until a note card exists; after that the wait
                // throws a timeout exception.
                wait.Until(ExpectedConditions.ElementExists(By.XPath("//div[contains(@class,'note-card')]")));

                // A fixed fifteen-second pause follows, so every capture takes at least that long.
                Thread.Sleep(15000);

                var element = driver.FindElementByClassName("seo-note-container");

                var result = Container.Resolve<IElementScreenShorter>().ScreenShort(driver, element, localRecorder);

                if (result.IsNullOrEmpty()) throw new Exception(string.Format("cannot get image from {0}", noteUrl));

                return result;
            }
        }
    }
}
