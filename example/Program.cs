/*
 * Translates the fourth argument with the translator named first, from the second language to the
 * third, then stops that translator and the shared browser.
 */
using System;
using TranslatorOFF.API;
using TranslatorOFF.API.Driver;
using TranslatorOFF.API.Translators;

// Usage: <deepl|google|papago|yandex> <from> <to> <text>, run where msedgedriver.exe is.
ITranslator translator = args[0] switch
{
    "deepl" => new DeeplAPI(),
    "google" => new GoogleFreeAPI(),
    "papago" => new PapagoAPI(),
    "yandex" => new YandexAPI(),
    _ => throw new ArgumentException("Translator must be deepl, google, papago or yandex.")
};
translator.Start();
Console.WriteLine(translator.Translate(args[3], args[1], args[2]));
translator.Stop();
// Stopping the translator leaves the shared browser running; this call is what quits it.
DriverProvider.Stop();
