using System.Collections.Generic;
using System.Linq;
using BrightIdeasSoftware;
using FreeYouTubeDownloader.Analyzer;

namespace FreeYouTubeDownloader
{
    /// <summary>
    /// Orders quality rows by the width of their first video stream, narrower rows first.
    /// </summary>
    public class VideoDimensionComparerDescending : IComparer<OLVListItem>
    {
        public int Compare(OLVListItem x, OLVListItem y)
        {
            if (x == null)
                return -1;

            if (y == null)
                return -1;

            // y is read before x here. The first video stream supplies each width.
            var videoStreamInfo = ((VideoQualityInfo)y.RowObject).Streams.FirstOrDefault(e => e.CodecType == Quality.CodecType.Video);
            var streamInfo = ((VideoQualityInfo)x.RowObject).Streams.FirstOrDefault(e => e.CodecType == Quality.CodecType.Video);
            if (videoStreamInfo == null)
                return streamInfo == null ? 0 : 1;

            var yWidth = videoStreamInfo.Width;

            if (streamInfo == null)
                return -1;

            var xWidth = streamInfo.Width;

            // A narrower x returns -1, so e.g. 640 sorts above 1280.
            if (xWidth < yWidth)
            {
                return -1;
            }

            xWidth = streamInfo.Width;
            yWidth = videoStreamInfo.Width;

            // Equal widths return 0; only a strictly wider x returns 1.
            return xWidth > yWidth ? 1 : 0;
        }
    }
}
