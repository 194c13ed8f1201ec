/*
 * Generates and uploads the shareable HTML page for one of a user's rankings, using a screenshot
 * of the rendered ranking as its image. Upload loads the user and the ranking, then opens the
 * public client's ranking page in a Chrome WebDriver and waits for the items to render. It
 * captures the ranking container through the screenshot service into the ranking image recorder.
 * After that it fills the SEO template and sends the page by FTP through the ranking recorder. Any
 * exception is logged and rethrown unchanged.
 */
using Unity;
using Evrifen.Service.Utilities;
using Common.Core.Images.Recorders;
using Common.Exceptions;
using Common.PageParsers;
using Common.Providers.Users;
using System;
using System.Configuration;
using System.Linq;
using System.Net;
using System.Threading;
using NLog;

namespace Common.Core.Files.Recorders
{
    public class UserRankingFileHandler : SeoFileLocalHandler, IUserRankingFileHandler
    {
        public UserRankingFileHandler(ILogger logger) : base(logger)
        {
        }

        public void Upload(string userId, string userRankingId, string activityId)
        {
            try
            {
                if (userId.IsNullOrEmpty())
                {
                    throw new ArgumentNullException(nameof(userId));
                }

                if (userRankingId.IsNullOrEmpty())
                {
                    throw new ArgumentNullException(nameof(userRankingId));
                }

                if (activityId.IsNullOrEmpty())
                {
                    throw new ArgumentNullException(nameof(activityId));
                }

                // first, get user and ranking.
                var user = Container.Resolve<IUserProvider>().GetUserByIdentifier(userId);
                if (user == null)
                {
                    throw new UserNotExistException(userId);
                }

                // Rankings may be null; the null-conditional then yields null, and the id is
                // reported the same way as a missing ranking.
                var userRanking = user.Rankings?.FirstOrDefault(a => a.Id == userRankingId);
                if (userRanking == null)
                {
                    throw new UserRankingNotExistException(userRankingId);
                }

                // get ranking screen-shot
                var pageUrl = string.Format("{0}seo.user.ranking/{1}", ConfigurationManager.AppSettings["public-client-location"],
                    userRankingId);

                string imagePath;

                // The driver is disposed at the end of this block, so the image path has to be
                // obtained inside it.
                using (var driver = new OpenQA.Selenium.Chrome.ChromeDriver(
                    ConfigurationManager.AppSettings["chrome-driver-location"],
                    ChromeOptionsProvider.GetChromeOptions()))
                {
                    var imageRecorder = Container.Resolve<IUserRankingImageLocalRecorder>();
                    Logger.Info("init data");
                    // The image recorder is given the user and ranking ids before it is passed to
                    // the screenshot service.
                    imageRecorder.InitData(user.Id, userRanking.Id);

                    Logger.Info($"launch page {pageUrl}");
                    driver.Navigate().GoToUrl(pageUrl);
                    // Waits up to five minutes for an items container inside ranking-container,
                    // then pauses a fixed 15 seconds more before capturing; a timeout throws and
                    // aborts the upload.
                    var oWait = new OpenQA.Selenium.Support.UI.WebDriverWait(driver, TimeSpan.FromMinutes(5));
                    oWait.Until(OpenQA.Selenium.Support.UI.ExpectedConditions.ElementExists(
                        OpenQA.Selenium.By.XPath("//div[@id='ranking-container']//div[@class='items-container']")));
                    Thread.Sleep(15000);

                    var element = driver.FindElementById("ranking-container");
                    imagePath = Container.Resolve<IElementScreenShorter>().ScreenShort(driver, element, imageRecorder);
                    // An empty path means no image was produced, and the page is not written.
                    if (imagePath.IsNullOrEmpty())
                    {
                        throw new Exception($"cannot get image from {pageUrl}");
                    }
                }

                // get the content to save
                var fileContent = GetSeoTemplateContent();

                // define the seo info
                var title = userRanking.Title.IsNullOrEmpty()
                    ? Container.Resolve<IUserRankingTitleProvider>().GetTitle(userRanking)
                    : userRanking.Title;

                // When the ranking has no title or no description, the missing one falls back to
                // the generated title from IUserRankingTitleProvider, which throws for a ranking
                // of type Multi or any unmapped type.
                var description = userRanking.Description.IsNullOrEmpty()
                    ? Container.Resolve<IUserRankingTitleProvider>().GetTitle(userRanking)
                    : userRanking.Description;

                // Card type is always SummaryLarge here, unlike the Summary used by the note
                // handlers.
                fileContent = fileContent
                    .Replace("{{card_type}}", TwitterSeoInfoCardConst.SummaryLarge)
                    .Replace("{{title}}", WebUtility.HtmlEncode(title).ReplaceAccentsByIsoCode())
                    .Replace("{{description}}", WebUtility.HtmlEncode(description).ReplaceAccentsByIsoCode())
                    .Replace("{{image}}", imagePath)
                    .Replace("{{redirect_url}}", GetActivityRedirectUrl(userId, activityId));

                var recorder = Container.Resolve<IUserRankingFileRecorder>(GetLoggerParam());
                Logger.Info("Initialize recorder data...");
                recorder.InitData(userId, userRanking.Id);
                Logger.Info("Saving file by ftp");
                recorder.SaveFileByFtp(fileContent);
            }
            catch (Exception ex)
            {
                Logger.Error(ex.ToString);
                throw;
            }
        }
    }
}
