/*
 * Orders quality rows by the Size of each row's VideoQualityInfo, with larger sizes first; no
 * stream lookup is involved.
 */
using System.Collections.Generic;
using BrightIdeasSoftware;
using FreeYouTubeDownloader.Analyzer;

namespace FreeYouTubeDownloader
{
    public class VideoSizeComparerAscending : IComparer<OLVListItem>
    {
        public int Compare(OLVListItem x, OLVListItem y)
        {
            if (x == null)
                return 1;

            if (y == null)
                return 1;

            if (((VideoQualityInfo) x.RowObject).Size < ((VideoQualityInfo)y.RowObject).Size)
            {
                // A smaller x returns 1 and goes after y, and equal sizes return 0.
                return 1;
            }

            return ((VideoQualityInfo) x.RowObject).Size <= ((VideoQualityInfo)y.RowObject).Size ? 0 : -1;
        }
    }
}
