/*
 * Translates text by loading Papago in the shared Edge driver with sk, tk and st query parameters,
 * then reading the children of the txtTarget element.
 */
using System;
using System.Diagnostics;
using System.Threading;
using OpenQA.Selenium;
using TranslatorOFF.API.Driver;

namespace TranslatorOFF.API.Translators
{
    public class PapagoAPI : ITranslator
    {
        /// <summary>
        /// Maximum milliseconds Translate waits for output; with the 50 ms sleep that allows at
        /// most about a hundred polls.
        /// </summary>
        int Timeout = 5000;
        public void Start()
        {
            DriverProvider.StartDriver();
        }


        /// <summary>
        /// Does nothing, so the shared driver keeps running for the other translators.
        /// </summary>
        public void Stop()
        {

        }

        public string Translate(string text, string from, string to)
        {
            if (DriverProvider.Driver == null)
                return "[ERROR Driver not start. wait until [translator] is ready]";

            DriverProvider.Driver.Navigate().GoToUrl($"https://papago.naver.com/?sk={from}&tk={to}&st={Uri.EscapeDataString(text)}");
            string translated = "";
            Stopwatch stopwatch = Stopwatch.StartNew();
            while (stopwatch.ElapsedMilliseconds < Timeout)
            {
                try
                {
                    translated = "";
                    foreach (IWebElement element in DriverProvider.Driver.FindElements(By.XPath("//*[@id=\"txtTarget\"]/*")))
                    {
                        translated += element.Text + "\n";
                    }
                    translated = translated.Trim();

                    // Whitespace-only text trims to empty and keeps the loop polling.
                    if (!string.IsNullOrEmpty(translated))
                        break;
                }
                catch { }
                Thread.Sleep(50);
            }
            if (string.IsNullOrEmpty(translated))
            {
                // Example: no output within 5000 ms returns this marker instead of an empty
                // string.
                translated = "[ERROR TIMEOUT TranslatorOFF]";
            }

            return translated;
        }
    }
}
