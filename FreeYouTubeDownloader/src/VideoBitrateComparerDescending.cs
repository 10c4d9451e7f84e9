/*
 * Orders list view rows by the bit rate of each row's first video-only stream, lowest first, and
 * places rows lacking such a stream first.
 */
using System.Collections.Generic;
using System.Linq;
using FreeYouTubeDownloader.Analyzer;
using FreeYouTubeDownloader.Localization;

namespace FreeYouTubeDownloader
{
    public class VideoBitrateComparerDescending : IComparer<BrightIdeasSoftware.OLVListItem>
    {
        public int Compare(BrightIdeasSoftware.OLVListItem x, BrightIdeasSoftware.OLVListItem y)
        {
            if (x == null)
                return -1;

            if (y == null)
                return -1;

            // The cast assumes every RowObject is a VideoQualityInfo, and only streams whose codec
            // type is VIDEO_ONLY are considered.
            StreamInfo sx = ((VideoQualityInfo)x.RowObject).Streams
                            .FirstOrDefault(e => e.CodecType == Quality.CodecType.VIDEO_ONLY);

            StreamInfo sy = ((VideoQualityInfo)y.RowObject).Streams
                            .FirstOrDefault(e => e.CodecType == Quality.CodecType.VIDEO_ONLY);

            if (sx == null)
                return sy == null ? 0 : -1;

            if (sy == null)
                return 1;

            int? bx = sx.BitRate;
            int? by = sy.BitRate;

            // Null rates compare false both ways and tie; 2500 against 800 returns 1, so 800 sorts
            // first.
            if (bx < by)
                return -1;
            if (bx > by)
                return 1;
            
            return 0;
        }
    }
}
