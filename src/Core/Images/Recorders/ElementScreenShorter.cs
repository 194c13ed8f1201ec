/*
 * Captures the whole browser page, crops it to one element's bounds, writes the crop as a PNG temp
 * file and hands its bytes to the recorder, returning the recorder's public path. Any failure
 * during capture or upload is logged and turned into an empty string, so callers check for empty
 * rather than catching.
 */
using Evrifen.Teamcity.Loggers;
using NLog;
using OpenQA.Selenium;
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace Common.Core.Images.Recorders
{
    public class ElementScreenShorter : IElementScreenShorter
    {
        private static readonly IProviderLogger Logger = new TeamcityLogger(LogManager.GetCurrentClassLogger());

        public string ScreenShort(IWebDriver driver, IWebElement element, IImageLocalRecorder recorder)
        {
            // The argument checks sit outside the try, so a null argument throws instead of
            // returning empty.
            if (driver == null)
            {
                throw new ArgumentNullException(nameof(driver));
            }
            if (element == null)
            {
                throw new ArgumentNullException(nameof(element));
            }
            if (recorder == null)
            {
                throw new ArgumentNullException(nameof(recorder));
            }
            try
            {
                var screenshot = Image.FromStream(new MemoryStream(((ITakesScreenshot)driver).GetScreenshot().AsByteArray)) as Bitmap;
                if (screenshot == null)
                {
                    throw new NullReferenceException();
                }
                // The element's location and size are used as pixel coordinates in the screenshot.
                // A rectangle reaching outside the image makes Clone throw, which ends in the
                // empty-string result.
                var cropped = screenshot.Clone(new Rectangle(element.Location, element.Size), screenshot.PixelFormat);
                screenshot.Dispose();
                var temporaryPath = Path.Combine(Path.GetTempPath(), $"{Guid.NewGuid()}.png");
                cropped.Save(temporaryPath, ImageFormat.Png);
                recorder.SaveFileByFtp(File.ReadAllBytes(temporaryPath));
                // Called after SaveFileByFtp, so the recorder has already been given the file when
                // its public path is read.
                var path = recorder.GetPublicPathFile();
                return path;
            }
            catch (Exception ex)
            {
                Logger.Error(ex.ToString());
                return string.Empty;
            }
        }
    }
}
