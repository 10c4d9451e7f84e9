/*
 * Starts the WinForms application by applying the saved language as the thread culture and keeping
 * it in step with later language changes. Unhandled UI-thread and app-domain exceptions go to an
 * exception reporter window, and application state is saved on exit. All handlers are attached
 * before Application.Run, so they cover the whole session.
 */
namespace App.Startup
{
    using System;
    using System.Windows.Forms;
    using System.Diagnostics;
    using System.Reflection;
    using System.Threading;
    using System.Globalization;

    using FreeYouTubeDownloader;
    using FreeYouTubeDownloader.Localization;
    using FreeYouTubeDownloader.Common;

    static class Bootstrap
    {
        /// <summary>
        /// Read from the file-version resource of the executing assembly's file, not from its
        /// assembly version.
        /// </summary>
        internal static string Version
        {
            get
            {
                Assembly assembly = Assembly.GetExecutingAssembly();
                FileVersionInfo fileVersionInfo = FileVersionInfo.GetVersionInfo(assembly.Location);
                return fileVersionInfo.FileVersion;
            }
        }

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Localization.Instance.LanguageChanged += new Localization.LanguageChangedEventHandler(LanguageChangedHandler);
            // Sets the culture directly, because subscribing does not raise LanguageChanged for
            // the already saved language.
            SetCurrentCulture(AppSettings.Instance.LanguageCode);

            Application.ApplicationExit += new EventHandler(AppExitHandler);
            Application.ThreadException += new ThreadExceptionEventHandler(Application_ThreadException);
            AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);
            // CatchException sends UI-thread exceptions to the ThreadException handler instead of
            // ending the process.
            Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new MainWindow());
        }

        private static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            ExceptionReporterWindow reporterWindow = new ExceptionReporterWindow();
            // The object may not be an Exception, in which case the reporter receives null.
            reporterWindow.SetException(e.ExceptionObject as Exception);
        }

        private static void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
        {
            ExceptionReporterWindow reporterWindow = new ExceptionReporterWindow();
            reporterWindow.SetException(e.Exception);
        }

        private static void AppExitHandler(object sender, EventArgs e)
        {
            ApplicationStateManager.Instance.Save();
        }

        private static void SetCurrentCulture(string languageCode)
        {
            // An unknown code makes the CultureInfo constructor throw.
            CultureInfo cultureInfo = new CultureInfo(languageCode);

            Thread.CurrentThread.CurrentCulture = cultureInfo;
            Thread.CurrentThread.CurrentUICulture = cultureInfo;
        }

        private static void LanguageChangedHandler(object sender, LanguageChangedEventArgs e)
        {
            // Only the thread raising the event gets the new culture.
            SetCurrentCulture(e.LanguageCode);
        }
    }
}
