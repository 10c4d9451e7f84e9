/*
 * Describes a media link by quality and format strings, with VideoLink adding a DASH flag and a
 * separate video-stream quality.
 */
namespace FreeYouTubeDownloader.Downloader
{
    public class MediaLink
    {
        public string MediaQuality { get; set; }

        public string MediaFormat { get; set; }

        public bool IsVideoLink
        {
            get { return this is VideoLink; }
        }

        /// <summary>
        /// The direct cast throws InvalidCastException unless the object is a VideoLink, so check
        /// IsVideoLink first.
        /// </summary>
        public VideoLink ToVideoLink()
        {
            return (VideoLink)this;
        }
    }

    public class VideoLink : MediaLink
    {
        public bool IsDash { get; set; }

        public string VideoStreamQuality { get; set; }
    }

    public enum DownloadState
    {
    }
}
