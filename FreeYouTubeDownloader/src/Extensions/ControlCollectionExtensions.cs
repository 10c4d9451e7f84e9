/*
 * Extension helpers that walk a WinForms ControlCollection by index and build flat lists of
 * controls, optionally recursing into each control's own Controls. Where, FindControlsByType and
 * ToList all go through ForEach and call themselves on child collections, so descendants land in
 * the list before their parent.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

// ReSharper disable once CheckNamespace
namespace FreeYouTubeDownloader.Extensions
{
    public static class ControlCollectionExtensions
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void ForEach(this Control.ControlCollection controlCollection, Action<Control> action)
        {
            // Count is read on every pass, so removing the current control inside the action
            // shifts the next one into index i and it is skipped.
            for (int i = 0; i < controlCollection.Count; ++i)
            {
                action(controlCollection[i]);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void For(this Control.ControlCollection controlCollection,
            int start, int end, int step, Action<Control> action)
        {
            // Indices are not checked against Count, so a bad start or end makes the indexer
            // throw; a step of zero or less never ends.
            for (int i = start; i < end; i += step)
            {
                action(controlCollection[i]);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void For(this Control.ControlCollection controlCollection,
            int start, Func<int, bool> end, int step, Action<Control> action)
        {
            // The predicate decides when to stop, e.g. start Count-1, i => i >= 0 and step -1
            // walks backwards.
            for (int i = start; end(i); i += step)
            {
                action(controlCollection[i]);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<Control> Where(this Control.ControlCollection controlCollection,
            Func<Control, bool> condition, bool searchAllChildren)
        {
            var lstControls = new List<Control>();
            controlCollection.ForEach(ctrl =>
            {
                // Children go in first, so a matching panel holding a matching button yields
                // button, then panel.
                if (searchAllChildren) 
                    lstControls.AddRange(ctrl.Controls.Where(condition, true));
                if (condition(ctrl)) lstControls.Add(ctrl);
            });

            return lstControls;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<Control> FindControlsByType(this Control.ControlCollection controlCollection,
            Type type, bool searchAllChildren)
        {
            var lstControls = new List<Control>();
            controlCollection.ForEach(ctrl =>
            {
                if (searchAllChildren) 
                    lstControls.AddRange(ctrl.Controls.FindControlsByType(type, true));
                // Exact runtime type match, so subclasses of type are not included.
                if (ctrl.GetType() == type) lstControls.Add(ctrl);
            });

            return lstControls;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<Control> ToList(this Control.ControlCollection controlCollection, bool includeChildren)
        {
            var lstControls = new List<Control>();
            controlCollection.ForEach(ctrl =>
            {
                // Each control follows all of its descendants.
                if (includeChildren) lstControls.AddRange(ctrl.Controls.ToList(true));
                lstControls.Add(ctrl);
            });

            return lstControls;
        }
    }
}
