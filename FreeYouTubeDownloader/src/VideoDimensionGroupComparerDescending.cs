/*
 * Orders list groups by the width read from each header, with narrower groups first.
 */
using System;
using System.Collections.Generic;
using BrightIdeasSoftware;

namespace FreeYouTubeDownloader
{
    public class VideoDimensionGroupComparerDescending : IComparer<OLVGroup>
    {
        public int Compare(OLVGroup x, OLVGroup y)
        {
            if (x == null)
                return -1;

            if (y == null)
                return -1;

            // The text before the first 'x' is parsed as the width, so "854x480" gives 854.
            var split1 = x.Header.Split('x');
            var split2 = y.Header.Split('x');

            int xWidth;
            // A header that fails to parse makes the comparison return -1.
            if (!int.TryParse(split1[0], out xWidth))
                return -1;

            int yWidth;
            if (!int.TryParse(split2[0], out yWidth))
                return -1;

            if (xWidth < yWidth)
            {
                return -1;
            }

            // Equal widths compare as 0; a wider x returns 1 and goes after y.
            return xWidth <= yWidth ? 0 : 1;
        }
    }
}
