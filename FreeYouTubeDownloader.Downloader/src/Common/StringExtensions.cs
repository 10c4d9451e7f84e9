/*
 * Adds Truncate, which keeps at most maxLength leading characters: "abcdef" with 3 gives "abc".
 */
namespace FreeYouTubeDownloader.Common
{
    public static class StringExtensions
    {
        public static string Truncate(this string value, int maxLength)
        {
            return value.Length <= maxLength ? value : value.Substring(0, maxLength);
        }
    }
}
