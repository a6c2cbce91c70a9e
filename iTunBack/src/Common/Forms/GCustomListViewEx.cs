/*
 * Draws a list view with optional alternating row colors and rows whose fill can reach the right
 * edge. OnPaint lays background stripes across the client area below the header before the base
 * control paints, so empty space beneath the last item still shows the pattern. PaintItems walks
 * the visible items from TopIndex, clips and translates the device context to each item in turn
 * and calls OnPaintItem. That method gives the item its parity color and, with FillRow set, paints
 * a strip to the item's right. The ZebraLines, OddLineColor and EvenLineColor setters repaint only
 * when the value changes.
 */
using System;
using WUL.Forms;
using System.Drawing;
using System.ComponentModel;
using WUL.Ctrls;
using WUL.Animation;

namespace iTunBack.Common.Forms
{
    public class GCustomListViewEx : GCustomListView
    {
        /// <summary>
        /// Zero-based index parity picks the color, so the first row (index 0) uses evenLineColor;
        /// both fields get their defaults in the constructor.
        /// </summary>
        private Color oddLineColor;
        private Color evenLineColor;
        private bool zebraLines;

        public GCustomListViewEx()
        {
            oddLineColor = Color.FromArgb(233, 234, 242);
            evenLineColor = Color.WhiteSmoke;
        }

        protected override void OnGControlAdded(GControlEventArgs e)
        {
            base.OnGControlAdded(e);
        }

        /// <summary>
        /// Overwrites item.BackColor on every paint, so any color set on an item elsewhere is
        /// replaced by the parity color, or by Transparent when zebra lines are off.
        /// </summary>
        protected override void OnPaintItem(GCustomListItem item, SkinPaintEventArgs e, Rectangle destRect, Rectangle clipRect)
        {

            if (zebraLines)
            {
                if (item.Index % 2 == 0)
                {
                    item.BackColor = evenLineColor;
                }
                else
                {
                    item.BackColor = oddLineColor;
                }
            }
            else
            {
                item.BackColor = Color.Transparent;
            }

            // A transparent back color skips the strip, so with zebra lines off FillRow paints
            // nothing extra here.
            if (FillRow && item.BackColor.A > 0)
            {

                if (item.Bounds.Right < this.ClientRectangle.Width)
                {
                    // The strip begins one pixel inside the item's right edge and reaches one
                    // pixel above and below the item. Example: Bounds.Right 300, client width 500
                    // and item height 20 give x 299, y -1, width 200, height 22.
                    Rectangle stripRect = new Rectangle(item.Bounds.Right - 1, -1, this.ClientRectangle.Width - item.Bounds.Right, item.Height + 2);
                    Color color = item.BackColor;
                    if (item.Selected)
                    {
                        // Selected rows take the highlight color so the strip matches the selected
                        // item.
                        color = HightlightBackColor;
                    }
                    using (Brush brush = new SolidBrush(color))
                    {
                        e.Graphics.FillRectangle(brush, stripRect);
                    }
                }
            }
            item.PaintWindow(e);
        }

        protected override void OnPaint(SkinPaintEventArgs e)
        {
            if (this.Columns.Count > 0)
            {
                if (zebraLines)
                {
                    Rectangle cr = this.ClientRectangle;
                    // The first column's header height sets both the top of the first stripe and
                    // the height of stripes past the last item.
                    int h = this.Columns[0].Height;
                    Rectangle r = new Rectangle(0, h, cr.Width, h);
                    if (this.Items.Count > 0)
                    {
                        r.Height= this.Items[0].Height;
                    }
                    int idx = 0;
                    Graphics gr = e.Graphics;
                    Brush oddBrush = new SolidBrush(oddLineColor);
                    Brush evenBrush = new SolidBrush(evenLineColor);
                    // Raises the limit by one row plus a pixel so the loop paints a stripe past
                    // the bottom edge and leaves no unpainted band. Example: client height 100,
                    // header 24 and rows of 20 give a limit of 121; stripes start at 24, 44 and so
                    // on up to 104, and one at 124 is not drawn.
                    cr.Height += r.Height + 1;
                    while (r.Top <= cr.Height)
                    {
                        if (idx % 2 == 0)
                        {
                            gr.FillRectangle(evenBrush, r);
                        }
                        else
                        {
                            gr.FillRectangle(oddBrush, r);
                        }
                        idx++;

                        r.Y += r.Height;
                        // Stripes follow each item's own height so they line up with the rows;
                        // beyond the items they use the header height.
                        if (idx < this.Items.Count)
                        {
                            r.Height = this.Items[idx].Height;
                        }
                        else
                        {
                            r.Height = h;
                        }
                    }
                    oddBrush.Dispose();
                    evenBrush.Dispose();
                }
            }
            // The base paint runs after the stripes so the header and items are drawn over them.
            base.OnPaint(e);
        }

        protected override void PaintItems(SkinPaintEventArgs e)
        {
            Rectangle clipRect = e.ClipRectangle;
            Rectangle clientRect = DockingClientRectangle;
            int count = this.Items.Count;
            switch (Alignment)
            {
                case GListBoxAlignment.Top:
                    for (int i = this.TopIndex; i < count; i++)
                    {
                        GCustomListItem item = this.Items[i];
                        Rectangle itemRect = item.Bounds;

                        // Breaking here depends on items being ordered top to bottom: the first
                        // item starting below the clip ends the loop.
                        if (itemRect.Top > clipRect.Bottom) break;
                        // Items outside the clip horizontally, empty or hidden are skipped, but
                        // the loop goes on.
                        if (itemRect.Right < clipRect.Left || itemRect.Left > clipRect.Right ||
                            itemRect.Width <= 0 || itemRect.Height <= 0 || !item.VisibleCore) continue;

                        // Saving the device context and restoring it in finally undoes each item's
                        // clip and translation before the next item, even if painting throws.
                        e.DC.SaveHdc();
                        try
                        {
                            this.OnPrePaintItem(item, e);
                            // Bounds is read again after OnPrePaintItem so the layout it leaves
                            // behind is what gets clipped.
                            itemRect = item.Bounds;
                            #region fillRow
                            if (FillRow)
                            {
                                if (itemRect.Right < clipRect.Right)
                                {
                                    // The item clip is widened to the clip rectangle's right edge
                                    // so the row fill is not cut at the item's edge. Example: left
                                    // 0, right 300, clip right 500 gives width 500.
                                    itemRect.Width = clipRect.Right - itemRect.Left;
                                }
                            }
                            #endregion
                            e.DC.IntersectClip(itemRect);
                            e.DC.TranslateTransform(itemRect.Left, itemRect.Top);

                            // Compute the paint rect that's clipped to the main rectangle.
                            Rectangle paintClipRect = clipRect;
                            // Example: clip (0, 0, 500, 400) and a widened item rect (0, 40, 500,
                            // 20) intersect to (0, 40, 500, 20), and the offset turns that into
                            // (0, 0, 500, 20) in item coordinates, matching the translated
                            // context.
                            paintClipRect.Intersect(itemRect);
                            paintClipRect.Offset(-itemRect.Left, -itemRect.Top);

                            using (SkinPaintEventArgs ie = new SkinPaintEventArgs(e.HDC, paintClipRect))
                            {
                                OnPaintItem(item, ie, item.Bounds, paintClipRect);
                            }
                        }
                        finally
                        {
                            e.DC.RestoreHdc();
                        }
                    }
                    break;
                case GListBoxAlignment.Left:
                    for (int i = this.TopIndex; i < count; i++)
                    {
                        GCustomListItem item = this.Items[i];
                        Rectangle itemRect = item.Bounds;

                        // Mirrors the Top case along the other axis: the first item starting past
                        // the clip's right edge ends the loop.
                        if (itemRect.Left > clipRect.Right) break;
                        if (itemRect.Bottom < clipRect.Top || itemRect.Top > clipRect.Bottom ||
                            itemRect.Width <= 0 || itemRect.Height <= 0 || !item.VisibleCore) continue;

                        e.DC.SaveHdc();
                        try
                        {
                            this.OnPrePaintItem(item, e);
                            itemRect = item.Bounds;
                            #region fillRow
                            if (FillRow)
                            {
                                // Here FillRow widens the item to the clip's full width rather
                                // than to its right edge as in the Top case.
                                if (itemRect.Width < clipRect.Width)
                                {
                                    itemRect.Width = clipRect.Width;
                                }
                            }
                            #endregion
                            e.DC.IntersectClip(itemRect);
                            e.DC.TranslateTransform(itemRect.Left, itemRect.Top);

                            // Compute the paint rect that's clipped to the main rectangle.
                            Rectangle paintClipRect = clipRect;
                            paintClipRect.Intersect(itemRect);
                            paintClipRect.Offset(-itemRect.Left, -itemRect.Top);

                            using (SkinPaintEventArgs ie = new SkinPaintEventArgs(e.HDC, paintClipRect))
                            {
                                OnPaintItem(item, ie, item.Bounds, paintClipRect);
                            }
                        }
                        finally
                        {
                            e.DC.RestoreHdc();
                        }
                    }
                    break;
            }
        }

        [Category("ZebraLine"), System.ComponentModel.Description("是否是填充整行，该标识为true会将一行的整个可视区都填充一种颜色。"), DefaultValue(false)]
        [System.ComponentModel.Browsable(true)]
        public bool FillRow { get; set; }

        [Browsable(true), Category("ZebraLine"), System.ComponentModel.Description("是否显示斑马线")]
        public bool ZebraLines
        {
            get
            {
                return zebraLines;
            }
            set
            {
                // Invalidating only on a real change avoids repaints when the same value is
                // assigned again.
                if (zebraLines != value)
                {
                    zebraLines = value;
                    Invalidate();
                }
            }
        }


        [Browsable(true), Category("ZebraLine"), System.ComponentModel.Description("奇数行颜色")]
        public Color OddLineColor
        {
            get
            {
                return oddLineColor;
            }
            set
            {
                if (oddLineColor != value)
                {
                    oddLineColor = value;
                    Invalidate();
                }
            }
        }


        [Browsable(true), Category("ZebraLine"), System.ComponentModel.Description("偶数行颜色")]
        public Color EvenLineColor
        {
            get
            {
                return evenLineColor;
            }
            set
            {
                if (evenLineColor != value)
                {
                    evenLineColor = value;
                    Invalidate();
                }
            }
        }
    }
}
