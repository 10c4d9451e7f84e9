/*
 * Queues an action onto a form's UI thread without waiting; if the form has no window handle yet,
 * the action is silently dropped.
 */
using System;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

// ReSharper disable once CheckNamespace
namespace FreeYouTubeDownloader
{
    public static class GeneralHelper
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void ExecuteOnUIThread(this Form form, Action action)
        {
            if (form.IsHandleCreated) 
                form.BeginInvoke(action);
        }
    }
}
