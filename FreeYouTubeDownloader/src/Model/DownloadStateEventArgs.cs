/*
 * Event arguments carrying a DownloadState. The constructor sets it through the property, which
 * stays writable afterwards.
 */
namespace FreeYouTubeDownloader.Model
{
    using System;

    using Downloader;

    public class DownloadStateEventArgs : EventArgs
    {
        private DownloadState state;

        public DownloadStateEventArgs(DownloadState state)
        {
            this.State = state;
        }

        public DownloadState State
        {
            get
            {
                return this.state;
            }

            set
            {
                this.state = value;
            }
        }
    }
}
