using System.Collections.Generic;

namespace FreeYouTubeDownloader.Analyzer
{
    /// <summary>
    /// One quality row of a video: its streams and its size in bytes.
    /// </summary>
    public class VideoQualityInfo
    {
        public List<StreamInfo> Streams { get; set; } = new List<StreamInfo>();

        public long Size { get; set; }
    }

    public class StreamInfo
    {
        public Quality.CodecType CodecType { get; set; }

        public int? BitRate { get; set; }

        public int Width { get; set; }
    }

    public static class Quality
    {
        public enum CodecType
        {
            Video,
            VIDEO_ONLY,
            Audio,
        }
    }
}
