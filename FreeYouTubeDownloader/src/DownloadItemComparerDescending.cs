/*
 * Orders download rows newest first by casting each row's RowObject to DownloadItem and comparing
 * TimeStamp values; equal stamps compare as 0.
 */
using System.Collections.Generic;
using BrightIdeasSoftware;
using FreeYouTubeDownloader.Model;

namespace FreeYouTubeDownloader
{
    public class DownloadItemComparerDescending : IComparer<OLVListItem>
    {
        public int Compare(OLVListItem x, OLVListItem y)
        {
            if (((DownloadItem)x.RowObject).TimeStamp > ((DownloadItem)y.RowObject).TimeStamp)
            {
                // x has the later stamp, so it sorts before y.
                return -1;
            }

            if (((DownloadItem)x.RowObject).TimeStamp < ((DownloadItem)y.RowObject).TimeStamp)
            {
                return 1;
            }

            return 0;
        }
    }
}
