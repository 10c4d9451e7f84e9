/*
 * Holds the time stamp of one download entry.
 */
using System;

namespace FreeYouTubeDownloader.Model
{
    public class DownloadItem
    {
        public DateTime TimeStamp { get; set; }
    }
}
