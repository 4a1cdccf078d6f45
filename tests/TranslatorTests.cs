/*
 * Drives each translator through the static browser held by DriverProvider and checks the
 * translated text, the error strings and how long the browser lives. xUnit makes a new class
 * instance for each test and calls Dispose after it, which clears the download flag and quits the
 * browser, so each test starts with no browser.
 */
using System;
using System.IO;
using System.Linq;
using TranslatorOFF.API.Driver;
using TranslatorOFF.API.Translators;
using Xunit;

namespace TranslatorOFF.API.Tests
{
    // The browser is static and shared, so all tests stand in one class and run one at a time.
    public class TranslatorTests : IDisposable
    {
        public void Dispose()
        {
            DriverProvider.DowloadWebDriver = false;
            DriverProvider.Stop();
        }

        /// <summary>
        /// Reads /proc, so it works only on Linux-like systems; entries without a readable cmdline
        /// file throw IOException and count as no match.
        /// </summary>
        private static bool DriverRunning()
        {
            return Directory.GetDirectories("/proc").Any(process =>
            {
                try { return File.ReadAllText(process + "/cmdline").Contains("msedgedriver.exe"); }
                catch (IOException) { return false; }
            });
        }

        [Fact]
        public void StartIsSkippedWhileTheDriverDownloads()
        {
            DriverProvider.DowloadWebDriver = true;
            ITranslator translator = new YandexAPI();
            translator.Start();

            // With the download flag set, Start creates no browser, and Translate returns this
            // error text instead of throwing.
            Assert.Null(DriverProvider.Driver);
            Assert.Equal("[ERROR Driver not start. wait until [translator] is ready]", translator.Translate("Hello", "en", "ru"));
        }

        [Theory]
        [InlineData(typeof(DeeplAPI))]
        [InlineData(typeof(GoogleFreeAPI))]
        [InlineData(typeof(PapagoAPI))]
        [InlineData(typeof(YandexAPI))]
        public void TranslatesEveryLine(Type type)
        {
            ITranslator translator = (ITranslator)Activator.CreateInstance(type)!;
            translator.Start();

            // Two input lines come back as two lines, each prefixed with the language pair, with
            // &, / and # kept.
            Assert.Equal("[en>ru] Tom & Jerry/1\n[en>ru] #2 is next", translator.Translate("Tom & Jerry/1\n#2 is next", "en", "ru"));
        }

        [Fact]
        public void SecondStartKeepsTheBrowser()
        {
            new GoogleFreeAPI().Start();
            var browser = DriverProvider.Driver;
            // A second Start, even from another translator, reuses the open browser.
            new PapagoAPI().Start();

            Assert.NotNull(browser);
            Assert.Same(browser, DriverProvider.Driver);
        }

        [Fact]
        public void StopQuitsTheBrowserAndALaterStartMakesAFreshOne()
        {
            ITranslator translator = new DeeplAPI();
            translator.Start();
            translator.Stop();
            Assert.NotNull(DriverProvider.Driver);

            // Console output is redirected only to catch the "Driver Stop!" message, then
            // restored.
            var console = Console.Out;
            var output = new StringWriter();
            Console.SetOut(output);
            DriverProvider.Stop();
            Console.SetOut(console);

            Assert.Contains("Driver Stop!", output.ToString());
            Assert.Null(DriverProvider.Driver);
            // The driver process must be gone too, yet a later Start still builds a working
            // browser.
            Assert.False(DriverRunning());
            translator.Start();
            Assert.Equal("[en>ru] again", translator.Translate("again", "en", "ru"));
        }

        [Fact]
        public void EmptyTextTimesOut()
        {
            ITranslator translator = new GoogleFreeAPI();
            translator.Start();

            // Empty text ends in the timeout message rather than an empty result.
            Assert.Equal("[ERROR TIMEOUT TranslatorOFF]", translator.Translate("", "en", "ru"));
        }
    }
}
