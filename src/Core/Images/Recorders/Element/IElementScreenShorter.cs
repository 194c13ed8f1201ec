/*
 * Declares an operation that takes a Selenium driver, element and image recorder and returns a
 * string.
 */
using OpenQA.Selenium;

namespace Common.Core.Images.Recorders
{
    public interface IElementScreenShorter
    {
        string ScreenShort(IWebDriver driver, IWebElement element, IImageLocalRecorder recorder);
    }
}
