/*
 * Base for Selenium-driven page parsers: a subclass navigates the driver and waits for its
 * content, then the loaded source is parsed into PageResult for its Parse step. The logger is
 * static, so all subclasses share one instance.
 */
using Common.Containers;
using Common.SharedObject;
using Evrifen.Teamcity.Loggers;
using HtmlAgilityPack;
using NLog;
using OpenQA.Selenium;
using OpenQA.Selenium.Support.UI;
using System;
using Unity;

namespace Common.PageParsers
{
    public abstract class WebPageParser
    {
        protected static readonly IProviderLogger Logger = new TeamcityLogger(LogManager.GetCurrentClassLogger());
        protected HtmlNode PageResult;
        protected ContributionMoviesProvider Provider;
        public abstract void Parse();

        protected abstract void WaitAllThingsLoaded(IWebDriver driver);

        protected virtual void LoadPage(IWebDriver driver, string ulr)
        {
            driver.Url = ulr;
            WaitAllThingsLoaded(driver);
            SetPageResult(driver);
        }

        protected void SetPageResult(IWebDriver driver)
        {
            PageResult = UnityContainerCommon.GetContainer().Resolve<IPageResultProvider>().GetPage(driver.PageSource);
        }

        /// <summary>
        /// Waits up to 20 seconds for the XPath to exist; a timeout or other failure is only
        /// logged, so the page is still captured as it stands.
        /// </summary>
        protected void WaitAllThingsLoaded(IWebDriver driver, string xpath)
        {
            By by = By.XPath(xpath);
            try
            {
                var wait = new WebDriverWait(driver, TimeSpan.FromSeconds(20));
                wait.Until(ExpectedConditions.ElementExists(by));
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message);
            }
        }
    }
}
