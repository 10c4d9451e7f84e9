/*
 * Orders quality rows by the bitrate of each row's first video stream, with higher bitrates first.
 * Rows without a video stream sort after rows that have one, and two such rows compare equal.
 */
using System.Collections.Generic;
using System.Linq;
using BrightIdeasSoftware;
using FreeYouTubeDownloader.Analyzer;

namespace FreeYouTubeDownloader
{
    public class VideoBitrateComparerAscending : IComparer<OLVListItem>
    {
        public int Compare(OLVListItem x, OLVListItem y)
        {
            if (x == null)
                return 1;

            if (y == null)
                return 1;

            // Only the first stream whose CodecType is Video counts; any other streams in the list
            // are skipped.
            var xStreamInfo = ((VideoQualityInfo) x.RowObject).Streams.FirstOrDefault(e => e.CodecType == Quality.CodecType.Video);
            var yStreamInfo = ((VideoQualityInfo) y.RowObject).Streams.FirstOrDefault(e => e.CodecType == Quality.CodecType.Video);
            if (xStreamInfo == null)
                return yStreamInfo == null ? 0 : 1;

            var xBitrate = xStreamInfo.BitRate;
            
            if (yStreamInfo == null)
                return -1;

            var yBitrate = yStreamInfo.BitRate;

            if (xBitrate < yBitrate)
            {
                // A lower bitrate returns 1, so x goes after y: 500 against 800 puts the 800 row
                // first.
                return 1;
            }

            return xBitrate > yBitrate ? -1 : 0;
        }
    }
}
