using System.Drawing;

namespace FreeYouTubeDownloader.Properties
{
    /// <summary>
    /// Images embedded in the assembly. The user_headset art is missing: a blank placeholder stands
    /// in for it.
    /// </summary>
    internal static class Resources
    {
        internal static Image user_headset
        {
            get
            {
                return Image.FromStream(typeof(Resources).Assembly.GetManifestResourceStream("FreeYouTubeDownloader.Properties.user_headset.png"));
            }
        }
    }
}
