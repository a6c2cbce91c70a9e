// Stand-in for the maker's WUL library (not available here): wizard pages and the item-control
// lists (list box, multi-column list view with header) of WUL.Ctrls, on plain WinForms.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using WUL.Forms;

namespace WUL.Ctrls
{
    public enum GListBoxAlignment
    {
        Top,
        Left
    }

    public enum ListViewGridLines
    {
        None,
        Horizontal,
        Vertical,
        Both
    }

    /// <summary>A page of GWizardControl.</summary>
    public class GWizardPage : GControl
    {
        private GControlCollection gControls;

        public GControlCollection GControls
        {
            get { return gControls ?? (gControls = new GControlCollection(this)); }
        }
    }

    public class GWizardPageCollection
    {
        private readonly List<GWizardPage> pages = new List<GWizardPage>();
        private readonly GWizardControl owner;

        internal GWizardPageCollection(GWizardControl owner)
        {
            this.owner = owner;
        }

        /// <summary>Adds a page filling the wizard; it is shown only if it is the active page.</summary>
        public void Add(GWizardPage p)
        {
            if (pages.Contains(p))
            {
                return;
            }
            pages.Add(p);
            p.Dock = DockStyle.Fill;
            p.Visible = p == owner.ActivePage;
            owner.Controls.Add(p);
        }

        public bool Contains(GWizardPage p)
        {
            return pages.Contains(p);
        }

        internal int IndexOf(GWizardPage p)
        {
            return pages.IndexOf(p);
        }

        internal int Count
        {
            get { return pages.Count; }
        }

        internal GWizardPage this[int index]
        {
            get { return pages[index]; }
        }
    }

    /// <summary>Shows one of its pages at a time.</summary>
    public class GWizardControl : GControl, ISupportInitialize
    {
        private readonly GWizardPageCollection pages;
        private GWizardPage activePage;

        public GWizardControl()
        {
            pages = new GWizardPageCollection(this);
        }

        /// <summary>The page shown; it may be set before the page is added to Pages.</summary>
        public GWizardPage ActivePage
        {
            get { return activePage; }
            set
            {
                if (value == activePage)
                {
                    return;
                }
                activePage = value;
                if (value != null && pages.Contains(value))
                {
                    value.Visible = true;
                    value.BringToFront();
                }
                for (int i = 0; i < pages.Count; i++)
                {
                    pages[i].Visible = pages[i] == value;
                }
                if (PageChanged != null)
                {
                    PageChanged(this, EventArgs.Empty);
                }
            }
        }

        public GWizardPageCollection Pages
        {
            get { return pages; }
        }

        public int PageIndex
        {
            get { return pages.IndexOf(activePage); }
            set { ActivePage = value >= 0 && value < pages.Count ? pages[value] : null; }
        }

        public event EventHandler PageChanged;

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }

    /// <summary>Items of a GCustomListBox or GCustomListView.</summary>
    public class GCustomListItemCollection : IEnumerable
    {
        private readonly List<GCustomListItem> items = new List<GCustomListItem>();
        private readonly GCustomListBox owner;

        internal GCustomListItemCollection(GCustomListBox owner)
        {
            this.owner = owner;
        }

        public int Count
        {
            get { return items.Count; }
        }

        public GCustomListItem this[int index]
        {
            get { return items[index]; }
        }

        public void Add(GCustomListItem item)
        {
            items.Add(item);
            owner.ItemAdded(item);
        }

        /// <summary>Removes every item from the list (disposing them is the caller's business).</summary>
        public void Clear()
        {
            GCustomListItem[] old = items.ToArray();
            items.Clear();
            owner.ItemsCleared(old);
        }

        public int IndexOf(GCustomListItem item)
        {
            return items.IndexOf(item);
        }

        /// <summary>Enumerates a copy, so items may be disposed while enumerating.</summary>
        public IEnumerator GetEnumerator()
        {
            return items.ToArray().GetEnumerator();
        }
    }

    /// <summary>
    /// A row control of a list. Clicks and pointer moves on its plain children (labels, images,
    /// cells) count as the row's own, as in WUL where children are windowless.
    /// </summary>
    public class GCustomListItem : GControl
    {
        private GControlCollection gControls;
        private string backgroundSkin;

        internal GCustomListBox Owner { get; set; }

        public GControlCollection GControls
        {
            get { return gControls ?? (gControls = new GControlCollection(this)); }
        }

        /// <summary>Position in the owner's Items, -1 when not in a list.</summary>
        public int Index
        {
            get { return Owner == null ? -1 : Owner.Items.IndexOf(this); }
        }

        public bool Selected
        {
            get { return Owner != null && Owner.SelectedItem == this; }
        }

        /// <summary>Whether the item is shown.</summary>
        public bool VisibleCore
        {
            get { return Visible; }
        }

        public string BackgroundSkin
        {
            get { return backgroundSkin; }
            set
            {
                backgroundSkin = value;
                OnSkinChanged();
            }
        }

        /// <summary>Paints the item's background skin, the selection and grid line into args.</summary>
        public virtual void PaintWindow(SkinPaintEventArgs args)
        {
            Graphics g = args.Graphics;
            if (g == null)
            {
                return;
            }
            Image skin = Skin.Get(backgroundSkin);
            if (skin != null)
            {
                g.DrawImage(skin, ClientRectangle);
            }
            if (Selected && Owner.SelectionMode != SelectionMode.None)
            {
                using (Brush brush = new SolidBrush(Owner.HighlightColor))
                {
                    g.FillRectangle(brush, ClientRectangle);
                }
            }
            GCustomListView view = Owner as GCustomListView;
            if (view != null && (view.GridLines == ListViewGridLines.Horizontal || view.GridLines == ListViewGridLines.Both))
            {
                g.DrawLine(Pens.LightGray, 0, Height - 1, Width, Height - 1);
            }
        }

        /// <summary>Called when the item's skin changes; repaints.</summary>
        public virtual void OnSkinChanged()
        {
            Invalidate();
        }

        internal override void PaintContent(Graphics g, Rectangle clip)
        {
            using (SkinPaintEventArgs args = new SkinPaintEventArgs(g, clip))
            {
                PaintWindow(args);
            }
        }

        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            ForwardMouse(e.Control);
        }

        private void ForwardMouse(Control c)
        {
            if (c is GButton || c is GCheckBox || c is GRadioButton || c is GLinkLabel || c is GEdit || c is GRichTextBox)
            {
                return;
            }
            c.Click += delegate(object sender, EventArgs e) { OnClick(e); };
            c.MouseEnter += delegate(object sender, EventArgs e) { OnMouseEnter(e); };
            c.MouseLeave += delegate(object sender, EventArgs e) { OnMouseLeave(e); };
            c.ControlAdded += delegate(object sender, ControlEventArgs e) { ForwardMouse(e.Control); };
            foreach (Control child in c.Controls)
            {
                ForwardMouse(child);
            }
        }
    }

    /// <summary>
    /// List of item controls stacked by their size (downwards, or rightwards with
    /// GListBoxAlignment.Left). AutoScrollPosition is the positive scroll offset and item
    /// locations are content coordinates, as in WUL.
    /// </summary>
    public class GCustomListBox : GControl
    {
        private readonly GCustomListItemCollection items;
        private readonly GControl canvas = new GControl();
        private readonly VScrollBar vBar = new VScrollBar();
        private readonly HScrollBar hBar = new HScrollBar();
        private GListBoxAlignment alignment;
        private Point scroll;
        private int selectedIndex = -1;
        private bool floatScrollBar;
        private Size scrollBarSize;
        private SelectionMode selectionMode = SelectionMode.One;
        private bool layingOut;

        public GCustomListBox()
        {
            SetStyle(ControlStyles.Selectable, true);
            items = new GCustomListItemCollection(this);
            Controls.Add(canvas);
            vBar.Visible = hBar.Visible = false;
            vBar.Scroll += delegate(object sender, ScrollEventArgs e) { AutoScrollPosition = new Point(scroll.X, e.NewValue); };
            hBar.Scroll += delegate(object sender, ScrollEventArgs e) { AutoScrollPosition = new Point(e.NewValue, scroll.Y); };
            Controls.Add(vBar);
            Controls.Add(hBar);
            vBar.BringToFront();
            hBar.BringToFront();
        }

        public GCustomListItemCollection Items
        {
            get { return items; }
        }

        public GListBoxAlignment Alignment
        {
            get { return alignment; }
            set
            {
                alignment = value;
                LayoutItems();
            }
        }

        public int SelectedIndex
        {
            get { return selectedIndex; }
            set
            {
                if (value < -1 || value >= items.Count)
                {
                    value = -1;
                }
                if (value == selectedIndex)
                {
                    return;
                }
                GCustomListItem old = SelectedItem;
                selectedIndex = value;
                if (old != null)
                {
                    old.Invalidate(true);
                }
                if (SelectedItem != null)
                {
                    SelectedItem.Invalidate(true);
                }
                if (SelectedIndexChanged != null)
                {
                    SelectedIndexChanged(this, EventArgs.Empty);
                }
            }
        }

        public GCustomListItem SelectedItem
        {
            get { return selectedIndex >= 0 && selectedIndex < items.Count ? items[selectedIndex] : null; }
        }

        public event EventHandler SelectedIndexChanged;

        /// <summary>The item at a point of the visible area, or null.</summary>
        public GCustomListItem GetItemAt(int x, int y)
        {
            Point p = new Point(x - canvas.Left, y - canvas.Top);
            foreach (GCustomListItem item in items)
            {
                if (item.Bounds.Contains(p))
                {
                    return item;
                }
            }
            return null;
        }

        /// <summary>Scroll offset (positive); setting it scrolls (clamped) and raises Scroll.</summary>
        public new Point AutoScrollPosition
        {
            get { return scroll; }
            set
            {
                Point max = MaxScroll;
                value = new Point(Math.Max(0, Math.Min(max.X, value.X)), Math.Max(0, Math.Min(max.Y, value.Y)));
                if (value == scroll)
                {
                    return;
                }
                Point old = scroll;
                scroll = value;
                canvas.Location = new Point(-scroll.X, -scroll.Y);
                if (vBar.Visible)
                {
                    vBar.Value = scroll.Y;
                }
                if (hBar.Visible)
                {
                    hBar.Value = scroll.X;
                }
                Invalidate();
                if (Scroll != null)
                {
                    bool vertical = old.Y != scroll.Y;
                    Scroll(this, new ScrollEventArgs(ScrollEventType.ThumbPosition, vertical ? old.Y : old.X, vertical ? scroll.Y : scroll.X,
                        vertical ? ScrollOrientation.VerticalScroll : ScrollOrientation.HorizontalScroll));
                }
            }
        }

        public new event ScrollEventHandler Scroll;

        /// <summary>Border of the list; the list is drawn without one here.</summary>
        public BorderStyle BorderStyle { get; set; }

        /// <summary>True: the scroll bar lies over the items instead of beside them.</summary>
        public bool FloatScrollBar
        {
            get { return floatScrollBar; }
            set
            {
                floatScrollBar = value;
                LayoutItems();
            }
        }

        /// <summary>Width (height for a horizontal list) of the scroll bar; 0 hides it.</summary>
        public Size ScrollBarSize
        {
            get { return scrollBarSize; }
            set
            {
                scrollBarSize = value;
                LayoutItems();
            }
        }

        public SelectionMode SelectionMode
        {
            get { return selectionMode; }
            set
            {
                selectionMode = value;
                Invalidate(true);
            }
        }

        public string ToolTip
        {
            get { return TipText; }
            set { TipText = value; }
        }

        /// <summary>Background of the selected item.</summary>
        internal virtual Color HighlightColor
        {
            get { return Color.FromArgb(90, SystemColors.Highlight); }
        }

        /// <summary>Space above the items (the list view's header).</summary>
        internal virtual int ContentTop
        {
            get { return 0; }
        }

        /// <summary>Width of the column area (0: the items take the visible width).</summary>
        internal virtual int ContentWidth
        {
            get { return 0; }
        }

        private int BarSize
        {
            get { return scrollBarSize.IsEmpty ? SystemInformation.VerticalScrollBarWidth : scrollBarSize.Width; }
        }

        private Point MaxScroll
        {
            get { return new Point(Math.Max(0, canvas.Width - ClientSize.Width), Math.Max(0, canvas.Height - ClientSize.Height)); }
        }

        internal Rectangle ViewRectangle
        {
            get
            {
                Rectangle r = new Rectangle(0, ContentTop, ClientSize.Width, ClientSize.Height - ContentTop);
                if (vBar.Visible && !floatScrollBar)
                {
                    r.Width -= vBar.Width;
                }
                if (hBar.Visible && !floatScrollBar)
                {
                    r.Height -= hBar.Height;
                }
                return r;
            }
        }

        internal void ItemAdded(GCustomListItem item)
        {
            item.Owner = this;
            item.Click += new EventHandler(Item_Click);
            item.SizeChanged += new EventHandler(Item_SizeChanged);
            canvas.Controls.Add(item);
            LayoutItems();
            OnItemAdded(item);
        }

        internal virtual void OnItemAdded(GCustomListItem item)
        {
        }

        internal void ItemsCleared(GCustomListItem[] old)
        {
            foreach (GCustomListItem item in old)
            {
                item.Owner = null;
                item.Click -= new EventHandler(Item_Click);
                item.SizeChanged -= new EventHandler(Item_SizeChanged);
                canvas.Controls.Remove(item);
            }
            SelectedIndex = -1;
            LayoutItems();
        }

        private void Item_Click(object sender, EventArgs e)
        {
            if (selectionMode != SelectionMode.None)
            {
                SelectedIndex = items.IndexOf((GCustomListItem)sender);
            }
        }

        private void Item_SizeChanged(object sender, EventArgs e)
        {
            LayoutItems();
        }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            LayoutItems();
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            int step = -e.Delta / 120 * 48;
            AutoScrollPosition = alignment == GListBoxAlignment.Top ? new Point(scroll.X, scroll.Y + step) : new Point(scroll.X + step, scroll.Y);
        }

        /// <summary>Stacks the items, sizes the content and shows a scroll bar when it does not fit.</summary>
        internal void LayoutItems()
        {
            if (layingOut || items == null)
            {
                return;
            }
            layingOut = true;
            bool vertical = alignment == GListBoxAlignment.Top;
            for (int pass = 0; pass < 2; pass++)
            {
                Rectangle view = ViewRectangle;
                int pos = vertical ? ContentTop : 0;
                foreach (GCustomListItem item in items)
                {
                    if (vertical)
                    {
                        item.SetBounds(0, pos, Math.Max(view.Width, ContentWidth), item.Height);
                        pos += item.Height;
                    }
                    else
                    {
                        item.SetBounds(pos, view.Top, item.Width, item.Height);
                        pos += item.Width;
                    }
                }
                Size content = vertical ? new Size(Math.Max(view.Width, ContentWidth), pos) : new Size(pos, view.Bottom);
                canvas.Size = new Size(Math.Max(content.Width, ClientSize.Width), Math.Max(content.Height, ClientSize.Height));
                ScrollBar bar = vertical ? (ScrollBar)vBar : hBar;
                int extent = vertical ? content.Height : content.Width;
                int room = vertical ? ClientSize.Height : ClientSize.Width;
                bool needed = extent > room && BarSize > 0;
                if (needed)
                {
                    bar.Bounds = vertical ? new Rectangle(ClientSize.Width - BarSize, ContentTop, BarSize, ClientSize.Height - ContentTop)
                        : new Rectangle(0, ClientSize.Height - BarSize, ClientSize.Width, BarSize);
                    bar.Maximum = Math.Max(0, extent - 1);
                    bar.LargeChange = Math.Max(1, room);
                    bar.SmallChange = 16;
                }
                if (bar.Visible == needed)
                {
                    break;
                }
                // Showing or hiding the bar changes the room for the items: lay out once more.
                bar.Visible = needed;
            }
            layingOut = false;
            AutoScrollPosition = scroll;
            canvas.Location = new Point(-scroll.X, -scroll.Y);
        }

        /// <summary>Index of the first item in view.</summary>
        internal int FirstVisibleIndex
        {
            get
            {
                for (int i = 0; i < items.Count; i++)
                {
                    Rectangle b = items[i].Bounds;
                    if (alignment == GListBoxAlignment.Top ? b.Bottom > scroll.Y + ContentTop : b.Right > scroll.X)
                    {
                        return i;
                    }
                }
                return 0;
            }
        }
    }

    /// <summary>
    /// Multi-column list: a header from Columns over rows (GCustomListViewItem) whose cells follow
    /// the column widths. Painting goes through OnPaint(SkinPaintEventArgs) → PaintItems →
    /// OnPrePaintItem/OnPaintItem, in content coordinates (item Bounds).
    /// </summary>
    public class GCustomListView : GCustomListBox
    {
        private readonly GHeader header = new GHeader();
        private readonly GHeaderItemCollection columns;
        private Color hightlightBackColor = SystemColors.Highlight;
        private ListViewGridLines gridLines;

        public GCustomListView()
        {
            columns = new GHeaderItemCollection(header);
            header.Columns = columns;
            header.Owner = this;
            Controls.Add(header);
            header.BringToFront();
        }

        public GHeaderItemCollection Columns
        {
            get { return columns; }
        }

        /// <summary>Least content size; the rows always take at least the visible width.</summary>
        public new Size AutoScrollMinSize { get; set; }

        public ListViewGridLines GridLines
        {
            get { return gridLines; }
            set
            {
                gridLines = value;
                Invalidate(true);
            }
        }

        /// <summary>Background of the selected row.</summary>
        public Color HightlightBackColor
        {
            get { return hightlightBackColor; }
            set
            {
                hightlightBackColor = value;
                Invalidate(true);
            }
        }

        internal override Color HighlightColor
        {
            get { return hightlightBackColor; }
        }

        /// <summary>Index of the first row in view.</summary>
        public int TopIndex
        {
            get { return FirstVisibleIndex; }
        }

        /// <summary>Client area without the header and the scroll bar.</summary>
        public Rectangle DockingClientRectangle
        {
            get { return ViewRectangle; }
        }

        internal override int ContentTop
        {
            get { return header.Height; }
        }

        internal override int ContentWidth
        {
            get
            {
                int width = 0;
                for (int i = 0; columns != null && i < columns.Count; i++)
                {
                    width += columns[i].Width;
                }
                return width;
            }
        }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            header.SetBounds(0, 0, ClientSize.Width, Font.Height + 8);
            base.OnLayout(levent);
        }

        internal override void OnItemAdded(GCustomListItem item)
        {
            item.PerformLayout();
            OnGControlAdded(new GControlEventArgs());
        }

        /// <summary>Lays out the cells of every row after a column change.</summary>
        internal void ColumnsChanged()
        {
            header.Invalidate();
            LayoutItems();
            foreach (GCustomListItem item in Items)
            {
                item.PerformLayout();
            }
        }

        /// <summary>Called after an item control has been added.</summary>
        protected virtual void OnGControlAdded(GControlEventArgs e)
        {
        }

        internal override void PaintContent(Graphics g, Rectangle clip)
        {
            Point s = AutoScrollPosition;
            GraphicsState state = g.Save();
            g.TranslateTransform(-s.X, -s.Y);
            clip.Offset(s.X, s.Y);
            using (SkinPaintEventArgs args = new SkinPaintEventArgs(g, clip))
            {
                OnPaint(args);
            }
            g.Restore(state);
        }

        /// <summary>Paints the list (background, then the items).</summary>
        protected virtual void OnPaint(SkinPaintEventArgs e)
        {
            PaintItems(e);
        }

        /// <summary>Paints the items that meet the clip rectangle, each in its own coordinates.</summary>
        protected virtual void PaintItems(SkinPaintEventArgs e)
        {
            for (int i = TopIndex; i < Items.Count; i++)
            {
                GCustomListItem item = Items[i];
                Rectangle bounds = item.Bounds;
                if (Alignment == GListBoxAlignment.Top ? bounds.Top > e.ClipRectangle.Bottom : bounds.Left > e.ClipRectangle.Right)
                {
                    break;
                }
                if (!bounds.IntersectsWith(e.ClipRectangle) || !item.VisibleCore)
                {
                    continue;
                }
                e.DC.SaveHdc();
                try
                {
                    OnPrePaintItem(item, e);
                    e.DC.IntersectClip(bounds);
                    e.DC.TranslateTransform(bounds.Left, bounds.Top);
                    Rectangle clip = Rectangle.Intersect(e.ClipRectangle, bounds);
                    clip.Offset(-bounds.Left, -bounds.Top);
                    using (SkinPaintEventArgs itemArgs = new SkinPaintEventArgs(e.HDC, clip))
                    {
                        OnPaintItem(item, itemArgs, bounds, clip);
                    }
                }
                finally
                {
                    e.DC.RestoreHdc();
                }
            }
        }

        /// <summary>Prepares an item for painting; items are laid out already, so there is nothing to do.</summary>
        protected void OnPrePaintItem(GCustomListItem item, SkinPaintEventArgs e)
        {
        }

        protected virtual void OnPaintItem(GCustomListItem item, SkinPaintEventArgs e, Rectangle destRect, Rectangle clipRect)
        {
            item.PaintWindow(e);
        }
    }

    /// <summary>Column header strip of GCustomListView.</summary>
    public class GHeader : GControl
    {
        internal GHeaderItemCollection Columns { get; set; }
        internal GCustomListView Owner { get; set; }

        /// <summary>A column: caption, alignment and width.</summary>
        public class GHeaderItem : Component
        {
            private string text;
            private int width = 60;

            internal GHeader Header { get; set; }

            public string Name { get; set; }

            public string Text
            {
                get { return text; }
                set
                {
                    text = value;
                    if (Header != null)
                    {
                        Header.Invalidate();
                    }
                }
            }

            public HorizontalAlignment TextAlign { get; set; }

            public int Width
            {
                get { return width; }
                set
                {
                    width = value;
                    if (Header != null && Header.Owner != null)
                    {
                        Header.Owner.ColumnsChanged();
                    }
                }
            }

            /// <summary>Height of the header.</summary>
            public int Height
            {
                get { return Header == null ? 0 : Header.Height; }
            }
        }

        internal override void PaintContent(Graphics g, Rectangle clip)
        {
            using (Brush brush = new LinearGradientBrush(new Rectangle(0, 0, Math.Max(1, Width), Math.Max(1, Height)), Color.White, Color.Gainsboro, 90f))
            {
                g.FillRectangle(brush, ClientRectangle);
            }
            int x = 0;
            for (int i = 0; Columns != null && i < Columns.Count; i++)
            {
                GHeaderItem column = Columns[i];
                ContentAlignment align = column.TextAlign == HorizontalAlignment.Center ? ContentAlignment.MiddleCenter
                    : column.TextAlign == HorizontalAlignment.Right ? ContentAlignment.MiddleRight : ContentAlignment.MiddleLeft;
                DrawText(g, column.Text, ForeColor, new Rectangle(x + 4, 0, column.Width - 8, Height), align, true, System.Drawing.Text.TextRenderingHint.SystemDefault);
                x += column.Width;
                g.DrawLine(Pens.Silver, x - 1, 3, x - 1, Height - 4);
            }
            g.DrawLine(Pens.Silver, 0, Height - 1, Width, Height - 1);
        }
    }

    public class GHeaderItemCollection
    {
        private readonly List<GHeader.GHeaderItem> list = new List<GHeader.GHeaderItem>();
        private readonly GHeader header;

        internal GHeaderItemCollection(GHeader header)
        {
            this.header = header;
        }

        public int Count
        {
            get { return list.Count; }
        }

        public GHeader.GHeaderItem this[int index]
        {
            get { return list[index]; }
        }

        public void AddRange(GHeader.GHeaderItem[] items)
        {
            foreach (GHeader.GHeaderItem item in items)
            {
                item.Header = header;
                list.Add(item);
            }
            header.Owner.ColumnsChanged();
        }
    }

    /// <summary>A row of GCustomListView; its cells (SubItems) are placed under the columns.</summary>
    public class GCustomListViewItem : GCustomListItem
    {
        private readonly GCustomListViewSubItemCollection subItems;

        public GCustomListViewItem()
        {
            subItems = new GCustomListViewSubItemCollection(this);
        }

        public GCustomListViewSubItemCollection SubItems
        {
            get { return subItems; }
        }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            GCustomListView view = Owner as GCustomListView;
            int x = 0;
            for (int i = 0; i < subItems.Count; i++)
            {
                int width = view != null && i < view.Columns.Count ? view.Columns[i].Width : subItems[i].Width;
                subItems[i].SetBounds(x, 0, width, Height);
                x += width;
            }
        }
    }

    public class GCustomListViewSubItemCollection
    {
        private readonly List<GCustomListViewSubItem> list = new List<GCustomListViewSubItem>();
        private readonly GCustomListViewItem owner;

        internal GCustomListViewSubItemCollection(GCustomListViewItem owner)
        {
            this.owner = owner;
        }

        public void Add(GCustomListViewSubItem item)
        {
            list.Add(item);
            owner.GControls.Add(item);
            owner.PerformLayout();
        }

        internal int Count
        {
            get { return list.Count; }
        }

        internal GCustomListViewSubItem this[int index]
        {
            get { return list[index]; }
        }
    }

    /// <summary>A cell of a list-view row, holding its own controls.</summary>
    public class GCustomListViewSubItem : GControl
    {
        private GControlCollection gControls;

        public GControlCollection GControls
        {
            get { return gControls ?? (gControls = new GControlCollection(this)); }
        }
    }
}
