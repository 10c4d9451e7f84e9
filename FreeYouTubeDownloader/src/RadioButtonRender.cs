/*
 * Draws a radio-button glyph in an ObjectListView cell from the row's aspect value. Render paints
 * the background, pads the cell, maps the aspect to a CheckState, centers the glyph by its themed
 * size, then picks a RadioButtonState from that check state and the disabled and hot flags.
 * HandleGetEditRectangle places the editor with the same padded alignment.
 */
using BrightIdeasSoftware;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;

namespace FreeYouTubeDownloader
{
    public sealed class RadioButtonRender : BaseRenderer
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Render(Graphics g, Rectangle r)
        {
            DrawBackground(g, r);
            // Without a column there is no aspect to show, so only the background is drawn.
            if (base.Column == null)
            {
                return;
            }
            r = ApplyCellPadding(r);
            CheckState checkState = GetCheckState(base.Aspect);
            // The padded cell is replaced by the aligned glyph rectangle, and only its Location is
            // passed to the draw call.
            r = CalculateGlyphBounds(g, r);
            RadioButtonRenderer.DrawRadioButton(g, r.Location, GetRadioState(checkState));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override Rectangle HandleGetEditRectangle(Graphics g, Rectangle cellBounds, OLVListItem item, int subItemIndex, Size preferredSize)
        {
            return CalculatePaddedAlignedBounds(g, cellBounds, preferredSize);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public CheckState GetCheckState(object aspect)
        {
            // Any aspect that is not a boolean, including null, yields Indeterminate; for example
            // the string "true" does not convert and stays Indeterminate.
            bool? nullable = aspect as bool?;
            if (!nullable.HasValue)
            {
                return CheckState.Indeterminate;
            }
            if (nullable.Value)
            {
                return CheckState.Checked;
            }
            return CheckState.Unchecked;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private Rectangle CalculateGlyphBounds(Graphics g, Rectangle r)
        {
            // The size is measured once for CheckedNormal and used for every state, so all states
            // share the same bounds.
            Size glyphSize = RadioButtonRenderer.GetGlyphSize(g, RadioButtonState.CheckedNormal);
            return AlignRectangle(r, new Rectangle(0, 0, glyphSize.Width, glyphSize.Height));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private RadioButtonState GetRadioState(CheckState currentState)
        {
            // Disabled wins over hot. Indeterminate has no radio state and falls through to the
            // unchecked look of its branch, so an indeterminate hot row shows UncheckedHot.
            if (IsCheckBoxDisabled)
            {
                switch (currentState)
                {
                    case CheckState.Unchecked:
                        return RadioButtonState.UncheckedDisabled;
                    case CheckState.Checked:
                        return RadioButtonState.CheckedDisabled;
                }
                return RadioButtonState.UncheckedDisabled;
            }
            if (base.IsItemHot)
            {
                switch (currentState)
                {
                    case CheckState.Checked:
                        return RadioButtonState.CheckedHot;
                    case CheckState.Unchecked:
                        return RadioButtonState.UncheckedHot;
                }
                return RadioButtonState.UncheckedHot;
            }
            switch (currentState)
            {
                case CheckState.Checked:
                    return RadioButtonState.CheckedNormal;
                case CheckState.Unchecked:
                    return RadioButtonState.UncheckedNormal;
            }
            return RadioButtonState.UncheckedNormal;
        }
    }
}
