/*
 * Holds one headless Edge (Chromium) WebDriver that every translator shares. StartDriver creates
 * it once, unless a driver already exists or DowloadWebDriver is set. Stop quits it and clears the
 * field so a later StartDriver can create a new one.
 */
using System;
using Microsoft.Edge.SeleniumTools;
using OpenQA.Selenium;

namespace TranslatorOFF.API.Driver
{
    public static class DriverProvider
    {
        public static IWebDriver? Driver { get; set; } = null;
        public static bool DowloadWebDriver { get; set; } = false;

        public static void StartDriver()
        {
            if (Driver != null)
                return;
			if (DowloadWebDriver) return;
			EdgeOptions options = new EdgeOptions();
			options.UseChromium = true;
			options.AddArgument("headless");
			options.AddArgument("disable-gpu");
			options.PageLoadStrategy = PageLoadStrategy.Default;

            // Expects msedgedriver.exe in the current working directory.
            var serv = EdgeDriverService.CreateChromiumService(".", "msedgedriver.exe");
            serv.HideCommandPromptWindow = true;

			Driver = new EdgeDriver(serv, options);
        }

		public static void Stop()
		{
			Console.WriteLine("Driver Stop!");
			try
			{
				if (Driver != null)
				{
					Driver.Quit();
				}
			}
			catch (Exception e)
			{
				Console.WriteLine(e);
			}
			// Cleared even when Quit throws, so StartDriver can run again afterwards.
			Driver = null;
		}
	}
}
