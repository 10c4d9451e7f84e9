using System;

namespace FreeYouTubeDownloader.Localization
{
    public class LanguageChangedEventArgs : EventArgs
    {
        public LanguageChangedEventArgs(string languageCode)
        {
            LanguageCode = languageCode;
        }

        public string LanguageCode { get; }
    }

    public class Localization
    {
        public delegate void LanguageChangedEventHandler(object sender, LanguageChangedEventArgs e);

        public static Localization Instance { get; } = new Localization();

        public event LanguageChangedEventHandler LanguageChanged;

        /// <summary>
        /// Records the language in the settings, so that it is saved on exit, and announces it.
        /// </summary>
        public void ChangeLanguage(string languageCode)
        {
            AppSettings.Instance.LanguageCode = languageCode;
            LanguageChanged?.Invoke(this, new LanguageChangedEventArgs(languageCode));
        }
    }
}
