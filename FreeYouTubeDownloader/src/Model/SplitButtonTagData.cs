/*
 * A value type holding one string, Data. Copies are independent, and an unset Data is null.
 */
namespace FreeYouTubeDownloader.Model
{
    using System;

    public struct SplitButtonTagData
    {
        private string data;

        public string Data
        {
            get
            {
                return this.data;
            }

            set
            {
                this.data = value;
            }
        }
    }
}
