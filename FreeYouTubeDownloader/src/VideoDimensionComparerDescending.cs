/*
 * Orders quality rows by the width of each row's first video stream, with narrower streams first.
 * Rows without a video stream sort ahead of rows that have one, and two such rows compare equal.
 */
using System.Collections.Generic;
using System.Linq;
using BrightIdeasSoftware;
using FreeYouTubeDownloader.Analyzer;

namespace FreeYouTubeDownloader
{
    public class VideoDimensionComparerDescending : IComparer<OLVListItem>
    {
        public int Compare(OLVListItem x, OLVListItem y)
        {
            if (x == null)
                return -1;

            if (y == null)
                return -1;

            var yStreamInfo = ((VideoQualityInfo)y.RowObject).Streams.FirstOrDefault(e => e.CodecType == Quality.CodecType.Video);
            var xStreamInfo = ((VideoQualityInfo)x.RowObject).Streams.FirstOrDefault(e => e.CodecType == Quality.CodecType.Video);
            // When y lacks a video stream and x has one, returning 1 puts y first.
            if (yStreamInfo == null)
                return xStreamInfo == null ? 0 : 1;

            var yWidth = yStreamInfo.Width;

            if (xStreamInfo == null)
                return -1;

            var xWidth = xStreamInfo.Width;

            if (xWidth < yWidth)
            {
                // A narrower x comes first: 640 against 1280 returns -1, so the 640 row leads.
                return -1;
            }

            return xWidth > yWidth ? 1 : 0;
        }
    }
}
