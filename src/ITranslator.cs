/*
 * Translator contract: Start before Translate, which maps text between language codes.
 */
using TranslatorOFF.API.Translators;

namespace TranslatorOFF.API
{
    public interface ITranslator
    {
        public void Start();
        public void Stop();
        public string Translate(string text, string from, string to);
    }
}
