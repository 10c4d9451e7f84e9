// Stand-in for the ObjectListView library (BrightIdeasSoftware), which no package registry serves:
// only the list item, group, column and cell renderer members that the downloader app calls.
using System.Drawing;
using System.Windows.Forms;

namespace BrightIdeasSoftware
{
    /// <summary>
    /// A list row that carries the model object it shows.
    /// </summary>
    public class OLVListItem : ListViewItem
    {
        public OLVListItem(object rowObject)
        {
            RowObject = rowObject;
        }

        public object RowObject { get; set; }
    }

    public class OLVGroup
    {
        public OLVGroup(string header)
        {
            Header = header;
        }

        public string Header { get; set; }
    }

    /// <summary>
    /// A column that reads its cell value from the row object's property named AspectName.
    /// </summary>
    public class OLVColumn : ColumnHeader
    {
        public string AspectName { get; set; }

        public object GetValue(object rowObject)
        {
            return rowObject?.GetType().GetProperty(AspectName)?.GetValue(rowObject, null);
        }
    }

    /// <summary>
    /// Draws one cell: the list sets the row, the column and the row object before Render.
    /// </summary>
    public class BaseRenderer
    {
        public OLVListItem ListItem { get; set; }

        public OLVColumn Column { get; set; }

        public object RowObject { get; set; }

        /// <summary>
        /// Space kept free inside the cell on each side.
        /// </summary>
        public Padding CellPadding { get; set; } = new Padding(2, 1, 2, 1);

        /// <summary>
        /// Set by the list while the mouse is over this row.
        /// </summary>
        public bool IsItemHot { get; set; }

        /// <summary>
        /// The cell's value: the column's aspect of the row object.
        /// </summary>
        public object Aspect
        {
            get { return Column?.GetValue(RowObject); }
        }

        /// <summary>
        /// A check box is disabled while its list is.
        /// </summary>
        public bool IsCheckBoxDisabled
        {
            get { return ListItem?.ListView != null && !ListItem.ListView.Enabled; }
        }

        public virtual void Render(Graphics g, Rectangle r)
        {
            DrawBackground(g, r);
        }

        protected virtual Rectangle HandleGetEditRectangle(Graphics g, Rectangle cellBounds, OLVListItem item, int subItemIndex, Size preferredSize)
        {
            return cellBounds;
        }

        protected void DrawBackground(Graphics g, Rectangle r)
        {
            using (Brush brush = new SolidBrush(ListItem?.BackColor ?? SystemColors.Window))
            {
                g.FillRectangle(brush, r);
            }
        }

        protected Rectangle ApplyCellPadding(Rectangle r)
        {
            return new Rectangle(
                r.X + CellPadding.Left,
                r.Y + CellPadding.Top,
                r.Width - CellPadding.Horizontal,
                r.Height - CellPadding.Vertical);
        }

        /// <summary>
        /// Places inner within outer: horizontally by the column's alignment, vertically centred.
        /// </summary>
        protected Rectangle AlignRectangle(Rectangle outer, Rectangle inner)
        {
            int x = outer.X;
            switch (Column?.TextAlign ?? HorizontalAlignment.Left)
            {
                case HorizontalAlignment.Center:
                    x += (outer.Width - inner.Width) / 2;
                    break;
                case HorizontalAlignment.Right:
                    x = outer.Right - inner.Width;
                    break;
            }

            return new Rectangle(x, outer.Y + ((outer.Height - inner.Height) / 2), inner.Width, inner.Height);
        }

        protected Rectangle CalculatePaddedAlignedBounds(Graphics g, Rectangle cellBounds, Size preferredSize)
        {
            Rectangle padded = ApplyCellPadding(cellBounds);
            return AlignRectangle(padded, new Rectangle(Point.Empty, preferredSize));
        }
    }
}
