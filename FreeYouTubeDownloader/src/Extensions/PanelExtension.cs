/*
 * Scrolls a panel by placing a temporary one-pixel control at a target offset, letting the panel
 * bring it into view, then disposing it.
 */
using System.Runtime.CompilerServices;
using System.Windows.Forms;

// ReSharper disable once CheckNamespace
namespace FreeYouTubeDownloader.Extensions
{
    public static class PanelExtension
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void ScrollDown(this Panel p, int pos)
        {
            Control ctrl = new Control
            {
                Parent = p,
                Top = p.ClientSize.Height + pos,
                Height = 1
            };

            // Disposing the marker also removes it from the panel.
            using (ctrl)
                p.ScrollControlIntoView(ctrl);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void ScrollUp(this Panel p, int pos)
        {
            Control ctrl = new Control
            {
                Parent = p,
                Top = pos,
                Height = 1
            };

            using (ctrl)
                p.ScrollControlIntoView(ctrl);
        }
    }
}
