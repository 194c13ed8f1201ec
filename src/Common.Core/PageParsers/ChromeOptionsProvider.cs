/*
 * Returns Chrome options with popup blocking turned off, building a fresh options object on each
 * call so callers can add their own arguments without affecting others.
 */
using OpenQA.Selenium.Chrome;
using OpenQA.Selenium.Remote;
using System;

namespace Common.PageParsers
{
    public static class ChromeOptionsProvider
    {
        public static ChromeOptions GetChromeOptions()
        {
            Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);

            ChromeOptions chromeOption= new ChromeOptions();
            DesiredCapabilities dc = new DesiredCapabilities("chrome", string.Empty, new OpenQA.Selenium.Platform(OpenQA.Selenium.PlatformType.Any));
            chromeOption.AddArgument("--disable-popup-blocking");
            dc.SetCapability(ChromeOptions.Capability, chromeOption);

            return chromeOption;
        }
    }
}
