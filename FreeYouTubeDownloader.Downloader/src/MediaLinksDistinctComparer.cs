/*
 * Treats two media links as duplicates when their quality and format both match, so a link list
 * can be reduced to distinct quality–format pairs.
 */
using FreeYouTubeDownloader.Common;
using System.Collections.Generic;

namespace FreeYouTubeDownloader.Downloader
{
    internal class MediaLinksDistinctComparer : IEqualityComparer<MediaLink>
    {
        public bool Equals(MediaLink x, MediaLink y)
        {
            return
                x.MediaQuality == y.MediaQuality &&
                x.MediaFormat == y.MediaFormat;
        }

        public int GetHashCode(MediaLink obj)
        {
            // Hashing quality alone agrees with Equals, because links that match also share a
            // quality; links differing only in format share a hash, and Equals then tells them
            // apart.
            return obj.MediaQuality.GetHashCode();
        }
    }
}
