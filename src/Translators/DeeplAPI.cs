/*
 * Translates text by loading the DeepL web page in the shared Edge driver, with source, target and
 * text in the URL fragment. It then polls the page for the result for up to Timeout milliseconds.
 */
using System;
using System.Diagnostics;
using System.Threading;
using OpenQA.Selenium;
using TranslatorOFF.API.Driver;

namespace TranslatorOFF.API.Translators
{
    public class DeeplAPI : ITranslator
    {
        /// <summary>
        /// Polling limit in milliseconds for one Translate call.
        /// </summary>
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
            if (DriverProvider.Driver == null)
                return "[ERROR Driver not start. wait until [translator] is ready]";

            // Text is percent-escaped so spaces and slashes cannot break the from/to/text
            // fragment.
            DriverProvider.Driver.Navigate().GoToUrl($"https://www.deepl.com/ru/translator#{from}/{to}/{Uri.EscapeDataString(text)}");
            string translated = "";
            Stopwatch stopwatch = Stopwatch.StartNew();
            while (stopwatch.ElapsedMilliseconds < Timeout)
            {
                try
                {
                    // Reset on each pass so a partial read from an earlier poll is not kept.
                    translated = "";
                    foreach (IWebElement element in DriverProvider.Driver.FindElements(By.XPath("//*[@id=\"panelTranslateText\"]/div[1]/div[2]/section[2]/div[3]/div[1]/d-textarea/div/*")))
                    {
                        translated += element.Text + "\n";
                    }

                    // The second container's lines are appended after the first; both are joined
                    // with newlines and trimmed together.
                    foreach (IWebElement element in DriverProvider.Driver.FindElements(By.XPath("//*[@id=\"panelTranslateText\"]/div[1]/div[2]/section[2]/div[4]/div[1]/d-textarea/div/*")))
                    {
                        translated += element.Text + "\n";
                    }
                    translated = translated.Trim();

                    if (!string.IsNullOrEmpty(translated))
                        break;
                }
                catch { }
                // Lookup errors are swallowed and retried after 50 ms until the deadline passes.
                Thread.Sleep(50);
            }
            if (string.IsNullOrEmpty(translated))
            {
                translated = "[ERROR TIMEOUT TranslatorOFF]";
            }

            return translated;
        }
    }
}
