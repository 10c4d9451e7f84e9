/*
 * Orders list groups by the width read from each header, with wider groups first.
 */
using System;
using System.Collections.Generic;
using BrightIdeasSoftware;

namespace FreeYouTubeDownloader
{
    public class VideoDimensionGroupComparerAscending : IComparer<OLVGroup>
    {
        public int Compare(OLVGroup x, OLVGroup y)
        {
            if (x == null)
                return 1;

            if (y == null)
                return 1;

            // The text before the first 'x' is taken as the width, so "1920x1080" yields 1920; a
            // header without 'x' is parsed whole.
            var split1 = x.Header.Split('x');
            var split2 = y.Header.Split('x');

            int xWidth;
            // A header whose leading part is not an integer makes the comparison return 1.
            if (!int.TryParse(split1[0], out xWidth))
                return 1;

            int yWidth;
            if (!int.TryParse(split2[0], out yWidth))
                return 1;

            if (xWidth < yWidth)
            {
                return 1;
            }

            if (xWidth <= yWidth)
                return 0;

            return -1;
        }
    }
}
