/*
 * Forwards messages to the System.Diagnostics.Trace listeners.
 */
namespace FreeYouTubeDownloader.Debug
{
    public static class Log
    {
        public static void Trace(string message)
        {
            System.Diagnostics.Trace.WriteLine(message);
        }
    }
}
