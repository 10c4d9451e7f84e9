/*
 * Orders quality rows by the width of each row's first video stream, with wider streams first.
 * Rows whose Streams hold no video entry sort after the others and compare equal to each other.
 */
using System.Collections.Generic;
using System.Linq;
using BrightIdeasSoftware;
using FreeYouTubeDownloader.Analyzer;

namespace FreeYouTubeDownloader
{
    public class VideoDimensionComparerAscending : IComparer<OLVListItem>
    {
        public int Compare(OLVListItem x, OLVListItem y)
        {
            if (x == null)            
                return 1;

            if (y == null)
                return 1;

            var xStreamInfo = ((VideoQualityInfo) x.RowObject).Streams.FirstOrDefault(e => e.CodecType == Quality.CodecType.Video);
            var yStreamInfo = ((VideoQualityInfo) y.RowObject).Streams.FirstOrDefault(e => e.CodecType == Quality.CodecType.Video);
            if (xStreamInfo == null)
                return yStreamInfo == null ? 0 : 1;

            // Only Width decides the order; the stream's height is never read.
            var xWidth = xStreamInfo.Width;
            
            if (yStreamInfo == null)
                return -1;

            var yWidth = yStreamInfo.Width;

            if (xWidth < yWidth)
            {
                // A narrower x goes after y: 1280 against 1920 puts the 1920 row first.
                return 1;
            }

            return xWidth > yWidth ? -1 : 0;
        }
    }
}
