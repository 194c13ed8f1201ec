/*
 * Creates and deletes the image of a user's ranking page. Upload checks that the user and the
 * ranking exist, opens the public ranking page in Chrome, and captures the ranking container
 * through the screenshot service into the ranking recorder's location. It then returns a new photo
 * pointing at the public URL, and Delete removes that FTP file. The two differ on failure: Upload
 * logs and returns null, while Delete logs and rethrows.
 */
using System;
using System.Configuration;
using System.Drawing.Imaging;
using System.Linq;
using Common.Exceptions;
using Common.PageParsers;
using Common.Providers.Users;
using Common.SharedObject;
using Evrifen.Service.Utilities;
using HtmlAgilityPack;
using NLog;
using OpenQA.Selenium;
using OpenQA.Selenium.Chrome;
using OpenQA.Selenium.Remote;
using OpenQA.Selenium.Support.UI;
using Unity;

namespace Common.Core.Images.Recorders
{
    public class UserRankingsImageHandler: ItemImageHandler, IUserRankingsImageHandler
    {
        public UserRankingsImageHandler(ILogger logger) : base(logger)
        {
        }

        public Photo Upload(string userId, string rankingId)
        {
            try
            {
                if (userId.IsNullOrEmpty()) throw new ArgumentNullException("userId");
                if (rankingId.IsNullOrEmpty()) throw new ArgumentNullException("rankingId");

                var user = Container.Resolve<IUserProvider>().GetUserByIdentifier(userId);

                if (user == null) throw new UserNotExistException(userId);

                // A user with no rankings list gives null here, and so the same not-found
                // exception as an unknown ranking id.
                var ranking = user.Rankings?.FirstOrDefault(a => a.Id == rankingId);

                if (ranking == null) throw new UserRankingNotExistException(rankingId);
                 
                var localRecorder = Container.Resolve<IUserRankingImageLocalRecorder>();
                localRecorder.InitData(userId, rankingId);

                // Only the ranking id goes into the page URL; the user id only shapes the storage
                // path.
                var url = string.Format("{0}/seo.user.ranking/{1}", ConfigurationManager.AppSettings["public-client-location"], rankingId);

                using (var driver = new ChromeDriver(ConfigurationManager.AppSettings["chrome-driver-location"], ChromeOptionsProvider.GetChromeOptions()))
                {
                    Logger.Info(string.Format("launch page {0}", url));
                    driver.Navigate().GoToUrl(url);

                    // FindElementById throws if the container is absent, which ends in the null
                    // return below.
                    var element = driver.FindElementById("ranking-container");
                    Container.Resolve<IElementScreenShorter>().ScreenShort(driver, element, localRecorder);
                }

                // Only the image URL is filled in; the photo is not added to the user here.
                var image = Container.Resolve<IPhotoFactory>().CreatePhoto();
                image.Image = localRecorder.GetPublicPathFile();

                return image;
            }
            catch (Exception e)
            {
                Logger.Error(() => e.ToString());
            }

            // Reached only after an exception, so callers must handle null.
            return null;
        }

        public void Detele(string userId, string rankingId)
        {
            try
            {
                if (userId.IsNullOrEmpty()) throw new ArgumentNullException("userId");
                if (rankingId.IsNullOrEmpty()) throw new ArgumentNullException("rankingId");

                var user = Container.Resolve<IUserProvider>().GetUserByIdentifier(userId);

                if (user == null) throw new UserNotExistException(userId);

                var localRecorder = Container.Resolve<IUserRankingImageLocalRecorder>();
                localRecorder.InitData(userId, rankingId);

                Logger.Info(string.Format("Delete image of ranking {0}", rankingId));
                // The public path only supplies a png extension to DeleteFile, and this recorder
                // uses its own fixed extension anyway.
                localRecorder.DeleteFile(localRecorder.GetPublicPathFile());
            }
            catch (Exception e)
            {
                Logger.Error(() => e.ToString());
                throw;
            }
        }
    }
}
