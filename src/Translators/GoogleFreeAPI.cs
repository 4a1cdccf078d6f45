/*
 * Translates text by opening Google Translate in the shared Edge driver, with the languages and
 * escaped text in the query string. It polls the output element's children every 50 ms until
 * non-empty text appears or 5000 ms pass.
 */
using System;
using System.Diagnostics;
using System.Threading;
using OpenQA.Selenium;
using TranslatorOFF.API.Driver;

namespace TranslatorOFF.API.Translators
{
    public class GoogleFreeAPI : ITranslator
    {
        int Timeout = 5000;
        public void Start()
        {
            DriverProvider.StartDriver();
        }

       public void Stop()
        {

        }

        public string Translate(string text, string from, string to)
        {
            // Returns an error string rather than throwing when no driver has been started.
            if (DriverProvider.Driver == null)
                return "[ERROR Driver not start. wait until [translator] is ready]";

            DriverProvider.Driver.Navigate().GoToUrl($"https://translate.google.com/?hl={to}&sl={from}&tl={to}&text={Uri.EscapeDataString(text)}&op=translate");
            string translated = "";
            Stopwatch stopwatch = Stopwatch.StartNew();
            while (stopwatch.ElapsedMilliseconds < Timeout)
            {
                try
                {
                    // Cleared on each pass; each child element's text is joined with newlines,
                    // then trimmed.
                    translated = "";
                    foreach (IWebElement element in DriverProvider.Driver.FindElements(By.XPath("//*[@id=\"yDmH0d\"]/c-wiz/div/div[2]/c-wiz/div[2]/c-wiz/div/div[2]/div[3]/c-wiz[2]/div[1]/div[9]/div/div[1]/*")))
                    {
                        translated += element.Text + "\n";
                    }

                    translated = translated.Trim();

                    if (!string.IsNullOrEmpty(translated))
                        break;
                }
                catch { }
                Thread.Sleep(50);
            }
            // An empty result after the loop becomes a timeout error string, so callers always get
            // text back.
            if (string.IsNullOrEmpty(translated))
            {
                translated = "[ERROR TIMEOUT TranslatorOFF]";
            }

            return translated;
        }
    }
}
