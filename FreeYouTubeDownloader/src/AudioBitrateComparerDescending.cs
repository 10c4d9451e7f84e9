/*
 * Orders list view rows by the bit rate of each row's first audio stream, lowest first, and places
 * rows without an audio stream before the rest.
 */
using System.Collections.Generic;
using System.Linq;
using FreeYouTubeDownloader.Analyzer;
using FreeYouTubeDownloader.Localization;

namespace FreeYouTubeDownloader
{
    public class AudioBitrateComparerDescending : IComparer<BrightIdeasSoftware.OLVListItem>
    {
        public int Compare(BrightIdeasSoftware.OLVListItem x, BrightIdeasSoftware.OLVListItem y)
        {
            if (x == null)
                return -1;

            if (y == null)
                return -1;

            // Each row is keyed by the bit rate of its first Audio stream; the cast assumes
            // every RowObject is a VideoQualityInfo.
            StreamInfo sx = ((VideoQualityInfo)x.RowObject).Streams
                            .FirstOrDefault(e => e.CodecType == Quality.CodecType.Audio);

            StreamInfo sy = ((VideoQualityInfo)y.RowObject).Streams
                            .FirstOrDefault(e => e.CodecType == Quality.CodecType.Audio);

            // A row with no audio stream sorts before one that has it, and two such rows tie.
            if (sx == null)
                return sy == null ? 0 : -1;

            if (sy == null)
                return 1;

            int? bx = sx.BitRate;
            int? by = sy.BitRate;

            // A null rate on either side makes both lifted comparisons false and yields 0; 128
            // against 192 returns -1, so 128 sorts first.
            if (bx < by)
                return -1;
            if (bx > by)
                return 1;

            return 0;
        }
    }
}
