/*
 * Translates text by loading Yandex Translate in the shared Edge driver with source_lang,
 * target_lang and the escaped text. It then polls the children of the translation element until
 * text appears or the timeout passes.
 */
using System;
using System.Diagnostics;
using System.Threading;
using OpenQA.Selenium;
using TranslatorOFF.API.Driver;

namespace TranslatorOFF.API.Translators
{
    public class YandexAPI : ITranslator
    {
        int Timeout = 5000;
        public void Start()
        {
            // Reuses the driver if another translator has already started it.
            DriverProvider.StartDriver();
        }


        public void Stop()
        {

        }

        public string Translate(string text, string from, string to)
        {
            // Guard: Translate needs Start to have created the driver first.
            if (DriverProvider.Driver == null)
                return "[ERROR Driver not start. wait until [translator] is ready]";

            DriverProvider.Driver.Navigate().GoToUrl($"https://translate.yandex.ru/?source_lang={from}&target_lang={to}&text={Uri.EscapeDataString(text)}");
            string translated = "";
            Stopwatch stopwatch = Stopwatch.StartNew();
            while (stopwatch.ElapsedMilliseconds < Timeout)
            {
                try
                {
                    translated = "";
                    foreach (IWebElement element in DriverProvider.Driver.FindElements(By.XPath("//*[@id=\"translation\"]/*")))
                    {
                        // Each child's text is followed by a newline, so multi-line results keep
                        // their breaks; the trailing newline is trimmed below.
                        translated += element.Text + "\n";
                    }
                    translated = translated.Trim();

                    if (!string.IsNullOrEmpty(translated))
                        break;
                }
                catch { }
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
