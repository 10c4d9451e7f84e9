/*
 * Keeps one lazily loaded AppSettings object, read from and written to settings.xml in the roaming
 * application data folder with XmlSerializer. Instance loads the file on first use, or starts from
 * defaults when the file is absent. ApplicationStateManager.Save writes the current Instance back.
 */
using System;
using System.IO;
using System.Xml.Serialization;

namespace FreeYouTubeDownloader
{
    /// <summary>
    /// The user's settings, kept in settings.xml in the user's application data folder.
    /// </summary>
    public class AppSettings
    {
        /// <summary>
        /// XmlSerializer writes public read/write instance properties, so LanguageCode is the only
        /// value stored.
        /// </summary>
        private static readonly XmlSerializer Serializer = new XmlSerializer(typeof(AppSettings));

        private static AppSettings instance;

        public static AppSettings Instance
        {
            get { return instance ?? (instance = Load()); }
        }

        /// <summary>
        /// XmlSerializer keeps this initializer when the file lacks the element, so "en-US" is also
        /// used for older files.
        /// </summary>
        public string LanguageCode { get; set; } = "en-US";

        internal static string FilePath
        {
            get
            {
                return Path.Combine(
                    Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
                    "FreeYouTubeDownloader",
                    "settings.xml");
            }
        }

        internal static AppSettings Load()
        {
            if (!File.Exists(FilePath))
            {
                return new AppSettings();
            }

            using (Stream stream = File.OpenRead(FilePath))
            {
                // A malformed file makes Deserialize throw, and that exception leaves through
                // Instance.
                return (AppSettings)Serializer.Deserialize(stream);
            }
        }

        internal void Save()
        {
            // File.Create does not create missing folders, so the folder is made first;
            // CreateDirectory does nothing if it already exists.
            Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
            // File.Create truncates an existing file before the new XML is written.
            using (Stream stream = File.Create(FilePath))
            {
                Serializer.Serialize(stream, this);
            }
        }
    }

    public class ApplicationStateManager
    {
        public static ApplicationStateManager Instance { get; } = new ApplicationStateManager();

        public void Save()
        {
            AppSettings.Instance.Save();
        }
    }
}
